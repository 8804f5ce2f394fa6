/*
 * Serves a product detail page and its AJAX actions. The constructor fills public fields from
 * config and the base page, then dispatches on act. "detailprice" writes one price and ends the
 * response, "sendmail" sends a recommend-to-friend mail, and "reviewreport" records a good or bad
 * vote once per product per browser. Any other act runs BindData, RecordView and
 * RecordProductReview in that order. BindData sets title, SEO text, discount, counts and neighbour
 * links, RecordView logs the browse path and hits under cookie guards, and RecordProductReview
 * gates and stores a posted review, then clears cached page copies.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Web;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Config.Provider;
using BrineRio.Data;
using BrineRio.Entity;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using BrineRio.EmailSend;
namespace BrineRio.Web
{
    public class product : BrineRio.Web.UI.TplPage
    {
        public string askcount = "0";
        public string cid;
        public string lasttitle = string.Empty;
        public string lasturl = string.Empty;
        public string nexttitle = string.Empty;
        public string nexturl = string.Empty;
        public string reviewcount = "0";
        public string categoryid = string.Empty;
        /// <summary>
        /// "1" when the product has true (spec) products, set in BindData.
        /// </summary>
        public string hasSpec = "0";
        /// <summary>
        /// Percentage string such as "20.0%"; stays "0" when market price is zero or the product
        /// row is missing.
        /// </summary>
        public string discount = "0";
        public BaseConfig config;
        public string outofstock;
        public string ispass;
        /// <summary>
        /// Holds the shop title captured before BindData overwrites shoptitle, so a product without
        /// an SEO title can append it after its own name.
        /// </summary>
        public string titlewebname = string.Empty;
        public product()
        {
            titlewebname = this.shoptitle;
            this.cid = base.cid.ToString();
            string act = utils.BrineRioRequest("act");
            config = DatabaseProvider.GetInstance().ReadBaseConfig();
            outofstock = config.WhenOrderOperate_OutOfStock.Value;
            ispass = config.IsReviewCheck.Value;
            // Each Response.End stops the request, so the first branch that finds a price is
            // final. The order is the price for the sorted spec combination, then the group price
            // for the product and its true id, then for a logged-in user the member price times
            // the group discount. The plain member price below is written only when no branch
            // wrote first.
            if (act == "detailprice")
            {
                string mystr = utils.BrineRioRequest("pstr");
                string userGradeId = string.Empty;
                // Anonymous visitors use group "0" for the group-price lookup.
                if (base.IsLogin())
                {
                    DataTable userinfo = DatabaseProvider.GetInstance().GetUserByName(base.LoginID);
                    userGradeId = userinfo.Rows[0]["groupid"].ToString();
                }
                else
                {
                    userGradeId = "0";
                }
                // BubbleSort normalizes pstr so the same spec ids in any order match one stored
                // key, e.g. ",12,3,7," becomes ",3,7,12,".
                DataTable dt = DatabaseProvider.GetInstance().GetIndexDetailPrice(BubbleSort(mystr), this.cid.ToString());

                if (dt.Rows.Count != 0)
                {
                    HttpContext.Current.Response.Write(dt.Rows[0][0].ToString());
                    HttpContext.Current.Response.End();
                }
                else
                {
                    dt = DatabaseProvider.GetInstance().GetIndexProductPrice(this.cid.ToString(), DatabaseProvider.GetInstance().GetTrueIdByProductId(this.cid.ToString()), userGradeId);
                    if (dt.Rows.Count != 0)
                    {
                        HttpContext.Current.Response.Write(dt.Rows[0][0].ToString());
                        HttpContext.Current.Response.End();
                    }
                    else
                    {

                        if (base.IsLogin())
                        {
                            DataTable price = DatabaseProvider.GetInstance().GetIndexproductdetail(this.cid.ToString(), "memberprice");
                            string memberprice = price.Rows[0][0].ToString();

                            DataTable AuthtyGroupten = DatabaseProvider.GetInstance().GetUserGroupById(userGradeId);
                            string discount = AuthtyGroupten.Rows[0]["discount"].ToString();
                            // E.g. member price 150 with discount 90 gives 150 / 100 * 90 =
                            // 135.00; a missing group row throws at Rows[0].
                            string price5 = (Math.Round((decimal.Parse(memberprice) / 100) * decimal.Parse(discount), 2)).ToString();
                            HttpContext.Current.Response.Write(price5);
                            HttpContext.Current.Response.End();
                        }
                        else
                        {
                            dt = DatabaseProvider.GetInstance().GetIndexProductPrice(this.cid.ToString(), DatabaseProvider.GetInstance().GetTrueIdByProductId(this.cid.ToString()), userGradeId);
                            if (dt.Rows.Count != 0)
                            {
                                HttpContext.Current.Response.Write(dt.Rows[0][0].ToString());
                                HttpContext.Current.Response.End();
                            }
                        }
                    }
                }

                DataTable info = DatabaseProvider.GetInstance().GetIndexproductdetail(this.cid.ToString(), "memberprice");
                HttpContext.Current.Response.Write(info.Rows[0][0].ToString());
                HttpContext.Current.Response.End();
            }
            else if (act == "sendmail")
            {
                string emailaddress = utils.BrineRioRequest("emailaddress", "1");
                string yourname = utils.BrineRioRequest("yourname", "1");
                string mailcontent = utils.BrineRioRequest("mailcontent", "1");


                EmailSend.ISendProvider server = MailSend.GetInstance("Product");
                // The array passes cid, recipient address, sender name, message and the fixed
                // value "3" to the "Product" mail provider along with the default email config.
                server.ProcessMailContent(new string[] { this.cid, emailaddress, yourname, mailcontent, "3" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());
                utils.JsAlert("推荐好友成功！");
            }
            else if (act == "reviewreport")
            {
                string verifyguid = HttpContext.Current.Request.Cookies["isPoll"] == null ? "" : HttpContext.Current.Request.Cookies["isPoll"].Value;
                string verifyidlist = HttpContext.Current.Request.Cookies["vid"] == null ? "" : HttpContext.Current.Request.Cookies["vid"].Value;
                // The vid cookie holds comma-joined ids of products already voted on; a match
                // writes "0" and nothing is counted.
                if (verifyidlist.IndexOf(this.cid.ToString()) == -1)
                {
                    // t defaults to "0"; "1" adds a good count, and any other value adds a bad
                    // count.
                    string rtype = utils.BrineRioRequest("t", "0", "0");
                    if (rtype == "1")
                    {
                        DatabaseProvider.GetInstance().AddProductReivewGoodCount(this.cid.ToString());
                    }
                    else
                    {
                        DatabaseProvider.GetInstance().AddProductReivewBadCount(this.cid.ToString());
                    }
                    HttpContext.Current.Response.Cookies["isPoll"].Value = "1";
                    // Appending cid to vid makes later votes from this browser on this product
                    // return "0".
                    HttpContext.Current.Response.Cookies["vid"].Value = verifyidlist + "," + this.cid.ToString();
                    HttpContext.Current.Response.Write("1");
                    HttpContext.Current.Response.End();
                }
                else
                {
                    HttpContext.Current.Response.Write("0");
                    HttpContext.Current.Response.End();
                }

            }
            else
            {
                // RecordProductReview runs last, so a review post still gets the page data and
                // view recording of a plain visit before its alert.
                this.BindData(this.cid.ToString());
                this.RecordView();
                this.RecordProductReview();
            }
        }
        /// <summary>
        /// Acts only on act=review. BuyState "0" lets anyone post; any other value requires login,
        /// "2" also needs a completed order, and "3" needs a past order for this product. When
        /// SafeCode_ProductReview is "0" the captcha must match. After storing, the review count is
        /// refreshed and cached pages are cleared so the next view shows the review.
        /// </summary>
        private void RecordProductReview()
        {
            string act = utils.BrineRioRequest("act", "1");
            string vvc = utils.BrineRioRequest("verify", "1");

            if (act == "review")
            {
                BaseConfig config = DatabaseProvider.GetInstance().ReadBaseConfig();
                string buystate = config.BuyState.Value;
                if (buystate != "0")
                {
                    if (!base.IsLogin())
                    {
                        base.CheckLogin();
                        return;
                    }
                    if (buystate == "2")
                    {
                        if (!DatabaseProvider.GetInstance().CheckUserOrder(base.LoginID))
                        {
                            utils.JsAlert("您必须成功完成过订单才能发表评论！");
                            return;
                        }
                    }
                    if (buystate == "3")
                    {
                        if (!DatabaseProvider.GetInstance().CheckUserOrderProduct(base.LoginID, this.cid.ToString()))
                        {
                            utils.JsAlert("您必须购买过此商品才能发表评论！");
                            return;
                        }
                    }
                }
                if (config.SafeCode_ProductReview.Value == "0")
                {
                    string verify = utils.GetVerifyCode();

                    if (vvc != verify)
                    {
                        utils.JsAlert("验证码不正确！");
                        return;
                    }
                }
                DatabaseProvider.GetInstance().InsertNewProReview(this.GetInfo());
                DatabaseProvider.GetInstance().UpdateProductReviewCount(this.cid.ToString());
                this.ClearPageCache();
                utils.JsAlert("发表评论成功", BaseConfig.VirtualPath + "product.aspx?id=" + this.cid.ToString());
            }
        }
        private void ClearPageCache()
        {
            BaseConfigInfo myCofig = BaseConfigInfoProvider.GetRealBaseConfig();
            string template = myCofig.TemplatePath;
            // Sets the inherited weburl field as a side effect.
            weburl = myCofig.VirtualPath; //webpath
            CacheManager cache = CacheFactory.GetCacheManager();
            string myurl = string.Empty;
            myurl = Regex.Match(HttpContext.Current.Request.Url.ToString(), @"http://([^\/]*)").Groups[0].ToString();
            myurl = myurl + weburl + "temp/" + template + "/product.aspx?id=" + this.cid.ToString();
            myurl = myurl.ToLower();
            cache.Remove(myurl);
            cache.Remove(weburl + "temp/" + template + "/productreview.aspx?id=" + this.cid.ToString());
        }
        /// <summary>
        /// Title and content go through wipeScript before storing. A non-numeric star, or a cid
        /// that is not an integer, makes int.Parse throw and aborts the review. Anonymous posters
        /// get a fixed name, and IsPass is 0 when IsReviewCheck is "0", otherwise 1.
        /// </summary>
        private ProductReview GetInfo()
        {
            ProductReview review = new ProductReview();
            review.ProductID = int.Parse(this.cid);
            review.Title = utils.wipeScript(utils.BrineRioRequest("title", "1"));
            review.Content = utils.wipeScript(utils.BrineRioRequest("content", "1"));
            review.IP = utils.GetTrueIp();
            review.Star = int.Parse(utils.BrineRioRequest("star", "1"));
            if (base.IsLogin())
            {
                review.UserName = base.LoginID;
            }
            else
            {
                review.UserName = "未注册用户";
            }
            if (config.IsReviewCheck.Value == "0")
            {
                review.IsPass = 0;
            }
            else
            {
                review.IsPass = 1;
            }


            return review;
        }
        /// <summary>
        /// The lastid cookie holds the previously viewed product id. A first view with lastid "0"
        /// is logged as ("0", current), a move to a different product logs the pair, and reloading
        /// the same product logs nothing. The cookie is set to the current id in every case.
        /// </summary>
        private void RecordView()
        {
            string lastid = string.Empty;
            string currid = string.Empty;
            string reqid = utils.BrineRioRequest("hits", "1");
            string recordlist = HttpContext.Current.Request.Cookies["hits"] == null ? "" : HttpContext.Current.Request.Cookies["hits"].Value;
            lastid = HttpContext.Current.Request.Cookies["lastid"] == null ? "0" : HttpContext.Current.Request.Cookies["lastid"].Value;
            lastid = utils.CheckStr(lastid);
            currid = this.cid;
            try
            {
                // Normalizes the id, e.g. "007" becomes "7", so cookie comparisons match; a
                // non-numeric cid is kept as is.
                currid = int.Parse(currid).ToString();
            }
            catch
            {
            }
            if (lastid == "0")
            {
                DatabaseProvider.GetInstance().RecordProductView(guid, lastid, currid);
                HttpContext.Current.Response.Cookies["lastid"].Value = currid;
            }

            if (lastid != currid && lastid != "0")
            {
                DatabaseProvider.GetInstance().RecordProductView(guid, lastid, currid);
                HttpContext.Current.Response.Cookies["lastid"].Value = currid;
            }
            HttpContext.Current.Response.Cookies["lastid"].Value = currid;

            // Wrapping both sides in commas makes the match whole-id: with recordlist ",5,9",
            // ",,5,9," contains ",9," but not ",1,". Each product is counted once per browser.
            if (("," + recordlist + ",").IndexOf("," + currid + ",") == -1)
            {
                HttpContext.Current.Response.Cookies["hits"].Value = recordlist + "," + currid;
                DatabaseProvider.GetInstance().RecordProductHits(currid);
            }
        }
        public void BindData(string id)
        {
            if (DatabaseProvider.GetInstance().HasTrueProduct(this.cid))
                hasSpec = "1";
            // The '$'-separated list names the columns requested from GetIndexproductdetail.
            DataTable dt = DatabaseProvider.GetInstance().GetIndexproductdetail(id, "name$seotitle$seokeywords$seodescription$categoryid$memberprice$marketprice");
            if (dt.Rows.Count != 0)
            {
                this.categoryid = dt.Rows[0]["categoryid"].ToString();
                // Uses seotitle when it is non-empty, otherwise "name | shop title"; either way
                // the suffix below is appended.
                this.shoptitle = ((dt.Rows[0]["seotitle"] == DBNull.Value) || (dt.Rows[0]["seotitle"].ToString() == "")) ? (dt.Rows[0]["name"].ToString() + " | " + this.titlewebname) : dt.Rows[0]["seotitle"].ToString();
                this.keywords = ((dt.Rows[0]["seokeywords"] == DBNull.Value) || (dt.Rows[0]["seokeywords"].ToString() == "")) ? this.keywords : dt.Rows[0]["seokeywords"].ToString();
                this.description = ((dt.Rows[0]["seodescription"] == DBNull.Value) || (dt.Rows[0]["seodescription"].ToString() == "")) ? this.description : dt.Rows[0]["seodescription"].ToString();
                this.shoptitle = this.shoptitle + " - Powered by BrineRio";
                decimal memberprice = System.Convert.ToDecimal(dt.Rows[0]["memberprice"]);
                decimal marketprice = System.Convert.ToDecimal(dt.Rows[0]["marketprice"]);
                // E.g. market 100 and member 80 give (100 - 80) / 100 * 100 = "20.0%"; a zero
                // market price skips the division.
                if (marketprice != 0)
                    discount = (((marketprice - memberprice) / marketprice) * 100).ToString("F1") + "%";
            }
            this.InitPathStr(id, "", "product.aspx");
            this.reviewcount = DatabaseProvider.GetInstance().GetIndexproductreviewcount(id);
            this.askcount = DatabaseProvider.GetInstance().GetProductAskCount(id);
            //设置上下一个连接
            this.BindNextLink(id);
        }

        /// <summary>
        /// With no next or previous product the link points back to this product and the label
        /// reads "没有了" (none left), so the template always has a URL and title to show.
        /// </summary>
        private void BindNextLink(string id)
        {
            DataTable dtNext = DatabaseProvider.GetInstance().GetNextProduct(id.ToString());
            if (dtNext.Rows.Count != 0)
            {
                this.nexturl = BaseConfig.VirtualPath + "product.aspx?id=" + dtNext.Rows[0]["id"].ToString();
                this.nexttitle = dtNext.Rows[0]["name"].ToString();
            }
            else
            {
                this.nexturl = BaseConfig.VirtualPath + "product.aspx?id=" + id.ToString();
                this.nexttitle = "没有了";
            }
            DataTable dtLast = DatabaseProvider.GetInstance().GetLastProduct(id.ToString());
            if (dtLast.Rows.Count != 0)
            {
                this.lasturl = BaseConfig.VirtualPath + "product.aspx?id=" + dtLast.Rows[0]["id"].ToString();
                this.lasttitle = dtLast.Rows[0]["name"].ToString();
            }
            else
            {
                this.lasturl = BaseConfig.VirtualPath + "product.aspx?id=" + id.ToString();
                this.lasttitle = "没有了";
            }
        }

        /// <summary>
        /// Expects a list wrapped in commas, such as ",12,3,7,". It drops the outer commas, sorts
        /// the entries in ascending numeric order and rebuilds them as ",3,7,12,". Input of two
        /// characters or fewer comes back unchanged, and an entry that is not an integer makes
        /// int.Parse throw.
        /// </summary>
        public string BubbleSort(string arrStr)
        {
            if (arrStr.Length <= 2)
            {
                return arrStr;
            }
            string[] array;
            string str = arrStr.Substring(1, arrStr.Length - 2);
            array = str.Split(',');
            int min;
            string mystr;
            mystr = "";
            // Each outer pass moves the largest remaining value up to index i, so after the loop
            // the array is in ascending order.
            for (int i = array.Length - 1; i >= 1; i--)
            {
                for (int j = 0; j <= i - 1; j++)
                {
                    if (int.Parse(array[j]) > int.Parse(array[j + 1]))
                    {
                        min = int.Parse(array[j]);
                        array[j] = array[j + 1].ToString();
                        array[j + 1] = min.ToString();
                    }
                }
            }
            for (int i = 0; i < array.Length; i++)
            {
                // Builds ",a,b,c", and the return adds the closing comma to restore the wrapped
                // form.
                mystr = mystr + "," + array[i];
            }
            return mystr + ",";
        }
    }
}
