/*
 * Serves the first checkout step both as a page and as a small request endpoint. The act parameter
 * picks a partial response: delivery method radios, a freight line, an area drop-down or a coupon
 * check result. Each of these writes its fragment and ends the response. With no such act, the
 * constructor goes on to compute the cart's points, echo the chosen package and coupon, and derive
 * an invoice price from the configured tax rate. isvirtual is set before the switch, from a count
 * of non-virtual cart items.
 */
using System;
using System.Text;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Web.UI;
using BrineRio.Delivery;
namespace BrineRio.Web
{
	public class cartstep1 : CartPage
	{
        private string act=string.Empty;
        public string invoiceprice = string.Empty;
        /// <summary>
        /// Set to "1" when the cart holds no non-virtual goods; otherwise it stays empty.
        /// </summary>
        public string isvirtual = string.Empty;
        public string totalscore = string.Empty;
        public string banumber=string.Empty;
        public string freedelivery=string.Empty;
        /// <summary>
        /// Echoes the posted coupon parameter; filled in BindNewData.
        /// </summary>
        public string couponcache = string.Empty;
        public string productpackage = string.Empty;
        public string needpackage = string.Empty;
        public cartstep1()
		{
            DataTable dt;

            string act = utils.BrineRioRequest("act");
            string id = utils.BrineRioRequest("id");
            string dll = utils.BrineRioRequest("dll");
            string query = utils.BrineRioRequest("query");
            string level = utils.BrineRioRequest("level");
            string couponcode = utils.BrineRioRequest("coupon");

            // The provider returns the count as a string, and "0" means every cart line is
            // virtual.
            if (DatabaseProvider.GetInstance().GetCartNotVirtualCount(username, guid) == "0")
            {
                isvirtual = "1";
            }

            InitGiftProduct();

            banumber = utils.BrineRioRequest("BANO", "1");
            // Every handled branch except recordarea ends the response. In ASP.NET this throws
            // ThreadAbortException out of the constructor, so BindNewData and the invoice
            // calculation run only for recordarea and for other or missing act values.
            switch (act)
            {
                case "delivery":
                    dt = DatabaseProvider.GetInstance().GetIndexdeliverybyid(id);
                    OutPutDelivery(dt);
                    HttpContext.Current.Response.Write("<br>");
                    HttpContext.Current.Response.End();
                    break;
                case "payment":
                    try
                    {
                        string freight = "0";
                        // The posted dll selects the freight calculator, and the posted query is
                        // passed through unchanged. Weight, item count and goods total come from
                        // the inherited cart totals.
                        freight = DeliveryFactory.GetInstance(dll).GetFreight(totalweight, totalnum, totalprice, query);
                        // Writes a readable sum, e.g. ￥100 + ￥12 = ￥112, and a hidden input named
                        // freight. That is the field cartstep2 reads to add freight to the order
                        // total.
                        HttpContext.Current.Response.Write("￥" + totalprice + " + ￥" + freight + " = ￥" + (decimal.Parse(totalprice) + decimal.Parse(freight)));
                        HttpContext.Current.Response.Write("<input type=hidden name=freight value='" + freight + "'>");
                        HttpContext.Current.Response.End();
                    }
                    catch (Exception e) when (!(e is System.Threading.ThreadAbortException))//Response.End 的中止不算出错
                    {
                       // Any failure other than the end-of-response abort, such as an unparsable
                       // freight, falls back to the same output with zero freight, so the client
                       // still gets a complete fragment.
                       HttpContext.Current.Response.Write("￥" + totalprice + " + ￥" + 0 + " = ￥" + (decimal.Parse(totalprice) + decimal.Parse("0")));
                       HttpContext.Current.Response.Write("<input type=hidden name=freight value='" +0 + "'>");
                        HttpContext.Current.Response.End();
                    }
                    break;
                case "area":
                    // Lists the areas for the given id and level. OutPutArea writes nothing when
                    // there are none, which leaves an empty body.
                    dt = DatabaseProvider.GetInstance().GetIndexareasearch(id, level);
                    OutPutArea(dt,level);
                    HttpContext.Current.Response.End();
                    break;
                case "recordarea":
                    break;
                case "coupon":
                     // The lookup returns a coupon id, or the text none, which is compared without
                     // regard to letter case.
                     string couponid= DatabaseProvider.GetInstance().GetIndexcheckcoupon(couponcode, LoginID,"999999999");
                    if (couponid.ToLower() == "none")
                    {
                        HttpContext.Current.Response.Write("none");
                        HttpContext.Current.Response.End();
                    }
                    else
                    {
                        string errmsg=string.Empty;
                        // A found coupon must also pass CouponCanUsed. The client receives either
                        // the coupon id or the reason it was refused.
                        if (CouponCanUsed(couponcode, ref errmsg))
                        {
                            HttpContext.Current.Response.Write(couponid);
                            HttpContext.Current.Response.End();
                        }
                        else
                        {
                            HttpContext.Current.Response.Write(errmsg);
                            HttpContext.Current.Response.End();
                        }
                    }
                    break;
                default:
                    break;
            }

            // Reached only when no handled act ended the response.
            BindNewData();
            // The invoice price is the goods total times the OrderTax percent, e.g. 200 × 6 / 100
            // = 12. An OrderTax setting that is not a decimal gives 0 instead of a parse error.
            if (utils.IsDecimal(config.OrderTax))
            {
                invoiceprice = (decimal.Parse(totalprice) * decimal.Parse(config.OrderTax) / 100).ToString();
            }
            else
            {
                invoiceprice = "0";
            }
        }

        private void InitGiftProduct()
        {
            string isgift = utils.BrineRioRequest("giftid", "1", "0");
            string changesale = utils.BrineRioRequest("changesale", "1", "0");
        }

        /// <summary>
        /// Uses the same points formula as the cart page. Each cart line adds product score times
        /// quantity, bound items add score times salecount, and gift units add half a point each,
        /// rounded down; e.g. 40 points plus 3 gift units give 41. The request values read at the
        /// end pass no default argument.
        /// </summary>
        private void BindNewData()
        {
            int score = 0;
            int gift = 0;
            DataTable dt2 = null;
            DataTable dt = DatabaseProvider.GetInstance().GetIndexusercart(guid, LoginID);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                score += int.Parse(dt.Rows[i]["score"].ToString()) * int.Parse(dt.Rows[i]["count"].ToString());
                dt2 = DatabaseProvider.GetInstance().GetIndexproductdetail(dt.Rows[i]["productid"].ToString(), "ispresent");
                if (dt2.Rows[0]["ispresent"].ToString() == "1")
                {
                    gift += int.Parse(dt.Rows[i]["count"].ToString());
                }
            }
            dt = DatabaseProvider.GetInstance().GetIndexcartbindingbyusername(LoginID);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                score += int.Parse(dt.Rows[i]["score"].ToString()) * int.Parse(dt.Rows[i]["salecount"].ToString());
            }
            totalscore = (score + gift/2).ToString();
            if (decimal.Parse(totalprice) > 300)
            {
                freedelivery = "本次订单免费配送费";
            }
            banumber = utils.BrineRioRequest("BANO", "1");
            productpackage = utils.BrineRioRequest("productpackage", "1");
            couponcache = utils.BrineRioRequest("coupon", "1");
            needpackage = utils.BrineRioRequest("needpackage", "1");
        }

        /// <summary>
        /// Runs four checks in order and stops at the first failure, leaving a specific reason in
        /// errmsg. The checks are member group, minimum order total, required products, then the
        /// usable count. errmsg starts as a generic refusal.
        /// </summary>
        private bool CouponCanUsed(string coupon, ref string errmsg)
        {
            errmsg = "该优惠券不满足使用条件";
            DataTable dt = DatabaseProvider.GetInstance().GetIndexcoupongroup(coupon);
            DataTable dt2 = DatabaseProvider.GetInstance().GetUserByName(LoginID);
            bool groupcanuse = false;
            // A coupon with no group rows is open to every member group. Otherwise the user's
            // GroupID must equal the GroupID of one of the rows.
            if (dt.Rows.Count == 0)
            {
                groupcanuse = true;
            }
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["GroupID"].ToString() == dt2.Rows[0]["GroupID"].ToString())
                    {
                        groupcanuse = true;
                    }
                }
            }
            if (!groupcanuse)
            {
                errmsg = "该优惠券不满足使用条件 （您所在的会员组无法使用该优惠券）";
                return false;
            }
            string neednum = DatabaseProvider.GetInstance().GetIndexcouponneednum(coupon);
            // The goods total must reach neednum: with neednum 100, a total of 80 is refused and
            // exactly 100 passes.
            if (decimal.Parse(neednum) > decimal.Parse(totalprice))
            {
                errmsg = "该优惠券不满足使用条件 （您的订单总金额必须达到" + neednum + "才能使用该优惠券）";
                return false;
            }
            dt = DatabaseProvider.GetInstance().GetIndexcouponproduct(coupon);
            DataTable dt3 = DatabaseProvider.GetInstance().GetIndexusercart(guid, username);
            bool productpass = false;
            // No product rows means the coupon applies to any cart. Otherwise, one matching
            // ProductID anywhere in the cart is enough.
            if (dt.Rows.Count == 0)
            {
                productpass = true;
            }
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < dt3.Rows.Count; j++)
                    {
                        if (dt.Rows[i]["ProductID"].ToString() == dt3.Rows[j]["ProductID"].ToString())
                        {
                            productpass = true;
                        }
                    }
                }
            }
            if (!productpass)
            {
                errmsg = "该优惠券不满足使用条件 （您必须购买指定的商品才可以使用该优惠券）";
                return false;
            }
            string count = DatabaseProvider.GetInstance().GetIndexcouponcount(coupon);
            // A count of "0" is reported to the user as being outside the coupon's usable period.
            if (count == "0")
            {
                errmsg = "该优惠券可用时间未到或已经超过，无法使用";
                return false;
            }  
            return true;
        }

        /// <summary>
        /// Writes one radio button per delivery row, wired to changedelivery. Its value holds
        /// dllname and its query attribute holds queryarray, the same kinds of values the payment
        /// branch receives as dll and query and hands to DeliveryFactory.
        /// </summary>
        private void OutPutDelivery(DataTable dt)
        {
            for(int i=0;i<dt.Rows.Count;i++)
            {
                HttpContext.Current.Response.Write("<input iscod=\"" + dt.Rows[i]["isCOD"].ToString() + "\" alt=\"" + dt.Rows[i]["name"].ToString() + "\" id=\"d_" + dt.Rows[i]["id"].ToString() + "\" type=\"radio\" query=\"" + dt.Rows[i]["queryarray"].ToString() + "\" onclick=\"changedelivery(this)\" name=\"delivery\" value=\"" + dt.Rows[i]["dllname"].ToString() + "\" /> <label for=\"d_" + dt.Rows[i]["id"].ToString() + "\">" + dt.Rows[i]["name"].ToString() + "</label> <br />");
            }
        }
        
        /// <summary>
        /// Writes nothing when there are no rows or when level is not an integer. Otherwise it
        /// writes a select whose first option has value 0 and whose onchange passes the level
        /// number to changecat.
        /// </summary>
        private void OutPutArea(DataTable dt,string level)
        {
            StringBuilder sb = new StringBuilder();
            if (dt.Rows.Count == 0) return;
            int levelNum;
            if (!int.TryParse(level, out levelNum)) return;
            sb.Append("<select class=\"input7\" height=\"100\" onchange=\"changecat(this," + levelNum + ")\">");
            sb.Append("<option value=\"0\">-请选择-</option>");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<option value=\"" + dt.Rows[i]["id"].ToString() + "\">" + dt.Rows[i]["name"].ToString() + "</option>");
            }
            sb.Append("</select>");
            HttpContext.Current.Response.Write(sb.ToString());
        }
    }
}
