/*
 * Loads three products named by the first three comma-separated ids in ProductID. It exposes each
 * product's name, member price, market price and number in its own field group, and the picture
 * for the third product only. The three market prices are summed into zuanshitotalprice.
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
    public partial class custom_4 : BrineRio.Web.UI.TplPage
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

        /// <summary>
        /// Group for idArr[0]; the "back" group holds idArr[1] and the "ring" group idArr[2], the
        /// only group that also carries a picture.
        /// </summary>
        public string productprice = string.Empty;
        public string productname = string.Empty;
        public string productprice1 = string.Empty;
        public string productno = string.Empty;

        public string productpriceback = string.Empty;
        public string productnameback = string.Empty;
        public string productprice1back = string.Empty;
        public string productnoback = string.Empty;

        public string productpricering = string.Empty;
        public string productnamering = string.Empty;
        public string productprice1ring = string.Empty;
        public string productnoring = string.Empty;
        public string productpicring = string.Empty;

        /// <summary>
        /// Sum of the market prices, not the member prices, of the products that were found.
        /// </summary>
        public string zuanshitotalprice = string.Empty;

        public custom_4()
        {

            // Running total; a product with no row adds nothing.
            decimal shiwuprice = 0;

            id = BrineRio.Common.utils.BrineRioRequest("ProductID");

            // At least three comma-separated ids are needed or idArr[2] throws
            // IndexOutOfRangeException.
            string[] idArr = id.Split(',');
            DataTable dtresult = DatabaseProvider.GetInstance().GetIndexproductdetail(idArr[0], "*");
            if (dtresult.Rows.Count != 0)
            {
                productname = dtresult.Rows[0]["Name"].ToString();
                productprice = dtresult.Rows[0]["MemberPrice"].ToString();
                productprice1 = dtresult.Rows[0]["MarketPrice"].ToString();
                productno = dtresult.Rows[0]["Number"].ToString();

                // decimal.Parse uses the current culture and throws FormatException on an empty or
                // non-numeric MarketPrice.
                shiwuprice = shiwuprice + decimal.Parse(dtresult.Rows[0]["MarketPrice"].ToString());
            }
            dtresult = DatabaseProvider.GetInstance().GetIndexproductdetail(idArr[1], "*");
            if (dtresult.Rows.Count != 0)
            {
                productnameback = dtresult.Rows[0]["Name"].ToString();
                productpriceback = dtresult.Rows[0]["MemberPrice"].ToString();
                productprice1back = dtresult.Rows[0]["MarketPrice"].ToString();
                productnoback = dtresult.Rows[0]["Number"].ToString();

                shiwuprice = shiwuprice + decimal.Parse(dtresult.Rows[0]["MarketPrice"].ToString());

            }
            dtresult = DatabaseProvider.GetInstance().GetIndexproductdetail(idArr[2], "*");
            if (dtresult.Rows.Count != 0)
            {
                productnamering = dtresult.Rows[0]["Name"].ToString();
                productpricering = dtresult.Rows[0]["MemberPrice"].ToString();
                productprice1ring = dtresult.Rows[0]["MarketPrice"].ToString();
                productnoring = dtresult.Rows[0]["Number"].ToString();
                productpicring = dtresult.Rows[0]["Srcdetail"].ToString();

                shiwuprice = shiwuprice + decimal.Parse(dtresult.Rows[0]["MarketPrice"].ToString());
            }

            // Example: market prices 1200, 300 and 2500 give "4000"; with no rows found the total
            // is "0".
            zuanshitotalprice = shiwuprice.ToString();
        }
    }

}
