/*
 * Loads the name, member price, market price, number and detail picture of one product, taken from
 * the third id in the comma-separated ProductID request value, into public fields for the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BrineRio.Config.Provider;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Web
{
    public partial class custom_3 : BrineRio.Web.UI.TplPage
    {
        public string productproperty = string.Empty;

        public string id = string.Empty;
        public string propertyArr = string.Empty;
        public string contents = string.Empty;
        public string sprice = string.Empty;
        public string eprice = string.Empty;
        public string skl = string.Empty;
        public string ekl = string.Empty;
        public string qg = string.Empty;
        public string color = string.Empty;
        public string jd = string.Empty;

        public string productprice = string.Empty;
        public string productname = string.Empty;
        /// <summary>
        /// MarketPrice column, shown beside the MemberPrice held in productprice.
        /// </summary>
        public string productprice1 = string.Empty;
        /// <summary>
        /// Number column of the product row.
        /// </summary>
        public string productno = string.Empty;
        public string productpic = string.Empty;

        public custom_3()
        {
            id = BrineRio.Common.utils.BrineRioRequest("ProductID");

            // ProductID needs at least three comma-separated parts or idArr[2] throws
            // IndexOutOfRangeException; an id with no product row leaves every field empty.
            string[] idArr = id.Split(',');
            DataTable dtresult = DatabaseProvider.GetInstance().GetIndexproductdetail(idArr[2], "*");
            if (dtresult.Rows.Count != 0)
            {
                productname = dtresult.Rows[0]["Name"].ToString();
                productprice = dtresult.Rows[0]["MemberPrice"].ToString();
                productprice1 = dtresult.Rows[0]["MarketPrice"].ToString();
                productno = dtresult.Rows[0]["Number"].ToString();
                productpic = dtresult.Rows[0]["Srcdetail"].ToString();
            }
        }
    }

}
