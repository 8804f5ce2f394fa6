/*
 * Builds the second checkout step from the order choices posted by the first step. Only POST
 * requests are served, and anything else is sent back to cart.aspx. The constructor works out the
 * most points the order may spend. It then prices the optional invoice, package and greeting card,
 * and adds those and the posted freight into the inherited totalprice. Last, it writes every
 * posted form field back out as hidden inputs, so the next submission carries all earlier choices
 * forward. All results are public string fields, set once during construction.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Web.UI;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Delivery;

namespace BrineRio.Web
{
	public class cartstep2 : CartPage
	{
        /// <summary>
        /// Collects one hidden input per posted form field. CreateHiddenField fills it only after
        /// all prices are settled.
        /// </summary>
        public string hiddenField = string.Empty;
        public string maxscore = string.Empty;
        public string scorecontent = string.Empty;
        public string isinvoice = string.Empty;
        public string invoiceprice = string.Empty;

        public string package = string.Empty;
        public string packageprice = string.Empty;
        public string isneedpackage = string.Empty;

        public string greetingcard = string.Empty;
        public string greetingcardprice = string.Empty;
        public string isneedgreetingcard = string.Empty;

        public cartstep2()
		{
            BaseConfigInfo bc = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig();
            // Only a POST from the previous step carries the choices this page prices. A direct
            // GET is redirected to the cart and the response is ended, so none of the parsing
            // below runs.
            if (HttpContext.Current.Request.HttpMethod != "POST")
            {
                HttpContext.Current.Response.Redirect(bc.VirtualPath + "cart.aspx");
                HttpContext.Current.Response.End();
            }
            else
            {
                // Points may only be spent from a minimum order value. Below UseSorce_MinPrice the
                // cap is 0, and the message states the threshold.
                if (decimal.Parse(config.UseSorce_MinPrice)>decimal.Parse(totalprice))
                {
                    maxscore = "0";
                    scorecontent = "您的订单必须满" + config.UseSorce_MinPrice + "才可以使用积分! <a href='" + bc.VirtualPath+"index.aspx'>[继续购物]</a>";
                }
                else
                {
                    // The cap is round(totalprice / 100 × UseSorce_Precent × ScoreToPricePrecent);
                    // e.g. 250 / 100 × 10 × 1 = 25 points. Math.Round on a decimal with no mode
                    // rounds halves to even, so 2.5 becomes 2.
                    maxscore= Math.Round(decimal.Parse(totalprice) / 100 * int.Parse(config.UseSorce_Precent) * int.Parse(config.ScoreToPricePrecent),0).ToString();
                    scorecontent = "您的订单最多可以使用" + maxscore + "积分来抵换货款!";
                }
                // The cap is also written into the markup as a hidden input with id maxscore, so
                // it can be read back from the page along with the text.
                scorecontent = scorecontent + "<input type=hidden value='" + maxscore + "' id='maxscore'>";

                string paymethod = utils.BrineRioRequest("paymethod", "1");

                if (paymethod == "UserCard")
                {
                    if (!IsLogin())
                    {
                        utils.JsAlert("只有会员才可以使用会员卡支付!");
                    }
                }

                // freight is the value that the cartstep1 payment response writes into a hidden
                // input named freight.
                string freight = utils.BrineRioRequest("freight", "1", "0"); ;
                isinvoice = utils.BrineRioRequest("isinvoice", "1", "0");
                invoiceprice = utils.BrineRioRequest("invoiceprice", "1", "0");
                // An unchecked invoice zeroes the posted invoice price, so that price only enters
                // the total when an invoice is asked for.
                if (isinvoice == "0")
                {
                    invoiceprice = "0";
                }

                package = utils.BrineRioRequest("productpackage", "1", "0");
                greetingcard = utils.BrineRioRequest("greetingcard", "1", "0");
                isneedpackage = utils.BrineRioRequest("needpackage", "1", "0");
                isneedgreetingcard = utils.BrineRioRequest("needcard", "1","0");

                // Both extras start at 0, so the sum below still parses when an extra is not
                // wanted or its lookup finds no row.
                packageprice = "0";
                greetingcardprice = "0";

                if (isneedpackage == "1")
                {
                    DataTable dt = DatabaseProvider.GetInstance().GetProductPackageSearch(long.Parse(package),"");
                    if (dt.Rows.Count > 0)
                    {
                        packageprice = dt.Rows[0]["Price"].ToString();
                        // The package becomes free once the goods total, before freight and
                        // extras, reaches its FreePrice. A FreePrice of 0 therefore makes it free
                        // on every order.
                        if (decimal.Parse(totalprice) >= decimal.Parse(dt.Rows[0]["FreePrice"].ToString()))
                        {
                            packageprice = "0";
                        }
                    }
                }
                if (isneedgreetingcard == "1")
                {
                    DataTable dt = DatabaseProvider.GetInstance().GetGreetingCardSearch(long.Parse(greetingcard),"");
                    if (dt.Rows.Count > 0)
                    {
                        greetingcardprice = dt.Rows[0]["Price"].ToString();
                        // The card gets the same threshold test, except that a FreePrice stored as
                        // the text 0.00 keeps the card charged.
                        if (decimal.Parse(totalprice) >= decimal.Parse(dt.Rows[0]["FreePrice"].ToString()) && dt.Rows[0]["FreePrice"].ToString() != "0.00")
                        {
                            greetingcardprice = "0";
                        }
                    }
                }

                // Grand total = freight + goods + invoice + package + card; e.g. 10 + 200 + 12 + 5
                // + 0 = 227. It replaces the inherited totalprice, so anything reading totalprice
                // after construction sees the grand total.
                totalprice= (decimal.Parse(freight) + decimal.Parse(totalprice) + decimal.Parse(invoiceprice)+decimal.Parse(packageprice)+decimal.Parse(greetingcardprice)).ToString();
                CreateHiddenField();
            }
        }

        /// <summary>
        /// Loops over every key in Request.Form. Names and values are HTML-encoded before they go
        /// into the single-quoted attributes, so quotes or angle brackets in posted data stay
        /// inside the attribute text.
        /// </summary>
        private void CreateHiddenField()
        {
            foreach (string str in HttpContext.Current.Request.Form)
            {
                this.hiddenField = this.hiddenField + "<input type=hidden name='" + HttpUtility.HtmlEncode(str) + "' value='" + HttpUtility.HtmlEncode(utils.BrineRioRequest(str,"1"))+"'>";
            }
        }
    }
}
