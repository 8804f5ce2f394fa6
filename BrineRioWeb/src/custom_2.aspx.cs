/*
 * Loads name, member price and detail picture for the first two ids in the comma-separated
 * ProductID value. It also runs a fixed product search and builds zuantuostr, an HTML list with
 * one item per result. Each item links to the SelectRing script function and shows the picture and
 * name. It adds the material, ring size and labour cost properties when the product has them, then
 * the market price struck through, the member price and a link to the product page.
 */
using System;
using System.Data;
using System.Linq;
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
    public partial class custom_2 : BrineRio.Web.UI.TplPage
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
        /// Name, member price and detail picture of the product with the first id.
        /// </summary>
        public string productprice = string.Empty;
        public string productname = string.Empty;
        public string productpic = string.Empty;

        /// <summary>
        /// The same three values for the second id.
        /// </summary>
        public string productpriceback = string.Empty;
        public string productnameback = string.Empty;
        public string productpicback = string.Empty;

        /// <summary>
        /// Accumulated list markup, one &lt;li&gt; per search row; it stays empty when the search
        /// returns no rows.
        /// </summary>
        public string zuantuostr = string.Empty;

        public custom_2()
        {
            id = BrineRio.Common.utils.BrineRioRequest("ProductID");

            // ProductID must hold at least two comma-separated ids; with only one, idArr[1] throws
            // IndexOutOfRangeException. An id with no product row leaves its fields empty.
            string[] idArr = id.Split(',');
            DataTable dtresult = DatabaseProvider.GetInstance().GetIndexproductdetail(idArr[0], "*");
            if (dtresult.Rows.Count != 0)
            {
                productname = dtresult.Rows[0]["Name"].ToString();
                productprice = dtresult.Rows[0]["MemberPrice"].ToString();
                productpic = dtresult.Rows[0]["Srcdetail"].ToString();
            }
            dtresult = DatabaseProvider.GetInstance().GetIndexproductdetail(idArr[1], "*");
            if (dtresult.Rows.Count != 0)
            {
                productnameback = dtresult.Rows[0]["Name"].ToString();
                productpriceback = dtresult.Rows[0]["MemberPrice"].ToString();
                productpicback = dtresult.Rows[0]["Srcdetail"].ToString();

            }
            // Search with "201" as the first argument, "0" as the second and "*" as the column
            // list; every other filter is an empty string.
            DataTable dt = DatabaseProvider.GetInstance().GetIndexproductsearch("201", "0", "", "", "", "", "", "", "", "*", "", "", "", "", "", "", "", "", "", "");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                this.zuantuostr += "<li><a href=\"javascript:SelectRing(" + dt.Rows[i]["id"].ToString() + ");\">" +
                    "<img src=\"/" + dt.Rows[i]["srcdetail"].ToString() + "\" width=\"100\" height=\"100\" />" +
                    "</a><br /><a href=\"javascript:SelectRing(" + dt.Rows[i]["id"].ToString() + ");\">" + dt.Rows[i]["name"].ToString() + "</a><br />";

                // One SelectProductByID query runs per search row to read that product's property
                // rows as Name/Value pairs.
                DataTable dtxiangqing = DatabaseProvider.GetInstance().SelectProductByID(dt.Rows[i]["id"].ToString());
                if (dtxiangqing.Rows.Count > 0)
                {
                    // DataTable.Select filters on the Name column; only the first match is
                    // printed, and a missing property adds nothing.
                    DataRow[] dr = dtxiangqing.Select("Name='材质'");
                    if (dr.Length > 0)
                    {
                        zuantuostr += "材质：" + dr[0]["Value"].ToString() + "<br />";
                    }
                    dr = dtxiangqing.Select("Name='手寸'");
                    if (dr.Length > 0)
                    {
                        zuantuostr += "手寸：" + dr[0]["Value"].ToString() + "<br />";
                    }
                    dr = dtxiangqing.Select("Name='工费'");
                    if (dr.Length > 0)
                    {
                        zuantuostr += "工费：" + dr[0]["Value"].ToString() + "<br />";
                    }

                }


                // Closes the item with the market price inside <s>, the member price, and a link
                // to product.aspx for the item id that opens in a new window.
                this.zuantuostr += "市场价：￥<s>" + dt.Rows[i]["marketprice"].ToString() + "</s>元<br />商城价：￥" + dt.Rows[i]["memberprice"].ToString()
                    + "元<br /><a href='/product.aspx?id=" + dt.Rows[i]["id"].ToString() + "' target='_blank'><img src=\"Images/luozuan/img-4.gif\" width=\"73\" height=\"22\" border=0 /></a></li>";
            }
        }
    }

}
