/*
 * Renders an article page whose constructor does all the work in a fixed order. It counts a hit
 * for the requested id, loads the review setting and redirects articles of Type "1", fills the
 * previous/next navigation and the page title, keywords and description, and finally stores a
 * posted review. this.config must be assigned before RecordProductReview runs, because that method
 * and GetInfo read its flags. titlewebname must be captured before BindData(id) overwrites
 * shoptitle. Both BindData overloads fill lasturl/nexturl and their titles from the same id, so
 * the later call's values are the ones left in the fields.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
    public partial class article : BrineRio.Web.UI.TplPage
    {

        /// <summary>
        /// 审核状态
        /// </summary>
        public string ispass;
        /// <summary>
        /// Site configuration read once in the constructor; the review handlers read its
        /// ReWriteState, SafeCode_ArticleReview and IsArticleReviewCheck flags from here.
        /// </summary>
        public BaseConfig config;

        /// <summary>
        /// Article id as a string, copied from the base page's cid; GetInfo turns it into the
        /// review's ArticleID with int.Parse.
        /// </summary>
        public string cid;

        /// <summary>
        /// Navigation targets for the previous (last) and next article; when no neighbour exists
        /// the URL points back at the current article and the title is a "no more" placeholder.
        /// </summary>
        public string lasturl = string.Empty;
        public string nexturl = string.Empty;
        public string lasttitle = string.Empty;
        public string nexttitle = string.Empty;
        /// <summary>
        /// Site name taken from shoptitle before BindData(id) replaces shoptitle, so the article
        /// title is joined to the plain site name rather than to an earlier page title.
        /// </summary>
        public string titlewebname = string.Empty;

        public article()
        {
            titlewebname = this.shoptitle;
            cid = base.cid.ToString();
            config = DatabaseProvider.GetInstance().ReadBaseConfig();
            // RecordView reads the id from the raw query string, not from cid, and runs before
            // BindData() so a hit is counted even for an article that redirects.
            RecordView();
            BindData();
            BindData(this.cid.ToString());
            // Runs last, after every display field is set; it acts only when the request carries
            // act=review.
            RecordProductReview();
        }


        public void BindData(string id)
        {
            // Columns are requested as one '$'-separated list; only title, keywords and
            // description are used here.
            DataTable dt = DatabaseProvider.GetInstance().GetIndexarticledetail(id, "title$keywords$description");

            if (dt.Rows.Count != 0)
            {
                // When a row exists the title is joined to the site name, e.g. article "Care
                // guide" with site "Shop" gives "Care guide | Shop".
                this.shoptitle = dt.Rows[0]["title"] + " | " + this.titlewebname;
                // Keywords and description keep the base page's values when the column is DBNull
                // or an empty string.
                keywords = ((dt.Rows[0]["keywords"] != System.DBNull.Value && dt.Rows[0]["keywords"].ToString() != "")) ? dt.Rows[0]["keywords"].ToString() : keywords;
                description = ((dt.Rows[0]["description"] != System.DBNull.Value && dt.Rows[0]["description"].ToString() != "")) ? dt.Rows[0]["description"].ToString() : description;
            }

            // The path string is built even when no article row was found.
            this.InitPathStr(id, "", "article.aspx");


            // Zero rows from GetNextArticle means there is no next article; otherwise its id and
            // title columns are used.
            dt = BrineRio.Data.DatabaseProvider.GetInstance().GetNextArticle(id);
            if (dt.Rows.Count != 0)
            {
                nexturl = BaseConfig.VirtualPath + "article.aspx?id=" + dt.Rows[0]["id"].ToString();
                nexttitle = dt.Rows[0]["title"].ToString();
            }
            else
            {
                nexturl = BaseConfig.VirtualPath + "article.aspx?id=" + id;
                nexttitle = "没有了";
            }

            dt = BrineRio.Data.DatabaseProvider.GetInstance().GetLastArticle(id);
            if (dt.Rows.Count != 0)
            {
                lasturl = BaseConfig.VirtualPath + "article.aspx?id=" + dt.Rows[0]["id"].ToString();
                lasttitle = dt.Rows[0]["title"].ToString();
            }
            else
            {
                lasturl = BaseConfig.VirtualPath + "article.aspx?id=" + id;
                lasttitle = "没有了";
            }

        }

        /// <summary>
        /// 绑定PageStr
        /// </summary>
        private void BindData()
        {
            // A local config is read again here; it shadows this.config only inside this method,
            // and ispass takes its IsReviewCheck value.
            BaseConfig config = DatabaseProvider.GetInstance().ReadBaseConfig();
            ispass = config.IsReviewCheck.Value;

            DataTable dtArticle = DatabaseProvider.GetInstance().GetIndexarticledetail(cid.ToString(), "Type$Url");
            // With no article row the method returns before the redirect check and before the
            // navigation fields are filled, leaving them to BindData(id).
            if (dtArticle.Rows.Count == 0)
                return;
            // For Type "1" the browser is sent to the row's Url column and the response ends, so
            // the remaining constructor steps do not run.
            if (dtArticle.Rows[0]["Type"].ToString() == "1")
            {
                HttpContext.Current.Response.Redirect(dtArticle.Rows[0]["Url"].ToString());
                HttpContext.Current.Response.End();
            }

            dtArticle = BrineRio.Data.DatabaseProvider.GetInstance().GetNextArticle(cid.ToString());
            if (dtArticle.Rows.Count != 0)
            {
                nexturl = BaseConfig.VirtualPath + "article.aspx?id=" + dtArticle.Rows[0]["id"].ToString();
                nexttitle = dtArticle.Rows[0]["title"].ToString();
            }
            else
            {
                nexturl = BaseConfig.VirtualPath + "article.aspx?id=" + cid.ToString();
                nexttitle = "没有了";
            }

            dtArticle = BrineRio.Data.DatabaseProvider.GetInstance().GetLastArticle(cid.ToString());
            if (dtArticle.Rows.Count != 0)
            {
                lasturl = BaseConfig.VirtualPath + "article.aspx?id=" + dtArticle.Rows[0]["id"].ToString();
                lasttitle = dtArticle.Rows[0]["title"].ToString();
            }
            else
            {
                lasturl = BaseConfig.VirtualPath + "article.aspx?id=" + cid.ToString();
                lasttitle = "没有了";
            }

        }

        /// <summary>
        /// 产品评论记录
        /// </summary>
        private void RecordProductReview()
        {
            string act = BrineRio.Common.utils.BrineRioRequest("act", "1");
            // verify is compared with utils.GetVerifyCode() below when the code check is on.
            string verify = BrineRio.Common.utils.BrineRioRequest("verify", "1");

            if (act == "review")
            {
                // Login is required only when ReWriteState is "1"; an anonymous visitor then gets
                // CheckLogin and no review is saved.
                string ReWriteState = config.ReWriteState.Value;
                if (ReWriteState == "1")
                {
                    if (!IsLogin())
                    {
                        CheckLogin();
                        return;
                    }

                }
                // A value of "0" turns the verification-code check on; any other value skips it.
                if (config.SafeCode_ArticleReview.Value == "0")
                {
                    string verifyCode = utils.GetVerifyCode();
                    if (verify != verifyCode)
                    {
                        utils.JsAlert("验证码不正确！");
                        return;
                    }
                }
                // Reached only after the login and code checks pass; GetInfo builds the row from
                // the posted fields.
                DatabaseProvider.GetInstance().InsertNewArticleReview(GetInfo());
            }
        }

        /// <summary>
        /// 获取评论信息
        /// </summary>
        /// <returns></returns>
        private ArticleReview GetInfo()
        {
            ArticleReview model = new ArticleReview();
            // int.Parse throws FormatException if cid or the posted star value is not an integer,
            // so the insert is not reached.
            model.ArticleID = int.Parse(cid);
            model.Title = BrineRio.Common.utils.BrineRioRequest("title", "1");
            model.Content = BrineRio.Common.utils.BrineRioRequest("content", "1");
            model.IP = BrineRio.Common.utils.GetTrueIp();
            model.Star = int.Parse(BrineRio.Common.utils.BrineRioRequest("star", "1"));

            // Anonymous reviews are stored under a fixed "unregistered user" name.
            if (this.IsLogin())
            {
                model.UserName = this.LoginID;
            }
            else
            {
                model.UserName = "未注册用户";
            }
            // IsArticleReviewCheck "0" stores the review with IsPass 0; any other value stores
            // IsPass 1.
            if (config.IsArticleReviewCheck.Value == "0")
            {
                model.IsPass = 0;
            }
            else
            {
                model.IsPass = 1;
            }

            return model;
        }

        /// <summary>
        /// 记录产品点击量
        /// </summary>
        private void RecordView()
        {
            // A missing id becomes "0", CheckStr filters the value, and anything that is not a
            // 32-bit integer also becomes "0", so RecordArticleHits gets a numeric string in every
            // case.
            string id = HttpContext.Current.Request.QueryString["id"] == null ? "0" : HttpContext.Current.Request.QueryString["id"]; ;
            id = BrineRio.Common.utils.CheckStr(id);
            if (!utils.IsInt32(id))
                id = "0";
            BrineRio.Data.DatabaseProvider.GetInstance().RecordArticleHits(id);
        }
    }
}
