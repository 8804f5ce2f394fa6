/*
 * Builds the member home page. Page_Load first looks for a "main" request value; if it is
 * non-empty and IsLocalUrl accepts it, the page redirects there and stops. Otherwise InitPage runs
 * on every request, postbacks included. It fills the public string fields from several queries,
 * works out the member's next discount tier, and binds the order, notice, activity, help and
 * product repeaters. btnAddContent_Click saves a quick guestbook message, using contact details
 * from the member's record, then shows an alert that leads back to index.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Entity;
using Sample.Web.UI.Compatibility;
using Resources;

namespace BrineRio.NewMember
{
    public partial class index : BrineRio.Web.UI.MemberPage
    {
        /// <summary>
        /// These fields are set by InitPage and Page_Load; nothing in this class reads them back.
        /// </summary>
        public string vPath = string.Empty;
        public string LastLogin;
        public string LastLoginIP;
        public string JoinDate;
        public string LoginTimes;
        public string UserScore;
        public string GroupImg;
        public string GroupText;
        public string OrderCount;
        public string ReviewCount;
        public string ReplyCount;
        public string NonReadMessagCount;
        public string NonPayCount;

        /// <summary>
        /// userConsume becomes "0" when the order total comes back empty; userCardPrise keeps
        /// "0.00" when no card row exists.
        /// </summary>
        public string userConsume;
        public string userOneYearConsume;
        public string userCardPrise;

        /// <summary>
        /// These three are set only when a higher discount tier is found below, and stay null
        /// otherwise.
        /// </summary>
        public string userDescription;
        public string userDisCount;
        public string userYH;
        //会员信息
        protected void Page_Load(object sender, EventArgs e)
        {
            vPath = BrineRio.Common.utils.vPath;
            string url=BrineRio.Common.utils.BrineRioRequest("main");
            if (url!="" && IsLocalUrl(url))
            {
                // Only this exact query string is mapped to a different address; any other
                // accepted URL is used as given.
                if (url == "User_Message_Manage.aspx?s=1")
                {
                    Response.Redirect("User_Message_Manage.aspx?Status=0");
                }
                else
                {
                    Response.Redirect(url);
                }
                // Ending the response keeps InitPage from running after the redirect has been
                // issued.
                Response.End();
            }
            InitPage();
        }
        /// <summary>
        /// Accepts only relative targets. Tab, CR and LF are removed and the text is trimmed first,
        /// so those characters cannot hide a leading "//". For example, "/a" and "/" pass, while
        /// "//host" and "\\host" fail.
        /// </summary>
        private static bool IsLocalUrl(string url)
        {
            string u = url.Replace("\t", "").Replace("\r", "").Replace("\n", "").Trim();
            if (u.StartsWith("/") || u.StartsWith("\\"))
            {
                return u.Length == 1 || (u[1] != '/' && u[1] != '\\');
            }
            // A URL with no colon, such as "index.aspx", has no scheme and passes.
            int colon = u.IndexOf(':');
            if (colon < 0) return true;
            int end = u.IndexOfAny(new char[] { '/', '\\', '?', '#' });
            return end >= 0 && end < colon;
        }
        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitPage()
        {           
            #region 用户资料
            //用户资料
            DataTable dt = DatabaseProvider.GetInstance().GetUserByName(this.LoginID);
            // Row 0 is read with no count check, so a user row for LoginID must exist.
            LastLogin = dt.Rows[0]["LoginDate"].ToString();
            LastLoginIP = dt.Rows[0]["LoginIP"].ToString();
            JoinDate = dt.Rows[0]["RegDate"].ToString();
            LoginTimes = dt.Rows[0]["LoginTimes"].ToString();
            UserScore = dt.Rows[0]["Score"].ToString();          
            // gid is used later to leave the member's own group out of the tier search.
            string gid = dt.Rows[0]["GroupID"].ToString();

            string weburl=DatabaseProvider.GetInstance().ReadSingleNode("WebUrl");
            BrineRio.Config.BaseConfigInfo config = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig();
            weburl = (weburl + config.VirtualPath).Replace("//","/").Replace(":/", "://");

            // The hidden field gets a register link that carries the member's LoginID,
            // URL-encoded, as u.
            Intpresen.Value = weburl + "register.aspx?u=" + Server.UrlEncode(this.LoginID);


            DataTable gdt = DatabaseProvider.GetInstance().GetUserGroupById(dt.Rows[0]["GroupID"].ToString());
            if (gdt != null && gdt.Rows.Count > 0)
            {
                GroupImg = gdt.Rows[0]["Src"].ToString();
                GroupText = gdt.Rows[0]["Name"].ToString();
            }
            else
            {
                // If no group row is found, the label's text is used as the group name and no
                // image is set.
                GroupText = lblRgMember.Text;
            }
            //待支付订单
            NonPayCount = DatabaseProvider.GetInstance().GetOrderCount(this.LoginID, "0");
            // The image tag is built only when the group has a Src, with the path prefixed by
            // "../".
            if (!string.IsNullOrEmpty(GroupImg)) GroupImg = "<img src=\"../" + GroupImg + "\" width=\"15\" height=\"15\" align=\"absmiddle\" />";

            //已购买商品数
            OrderCount = DatabaseProvider.GetInstance().GetOrderCount(this.LoginID, "5");
            //已发表评论数
            ReviewCount = DbHelper.ExecuteString("SELECT COUNT(*) AS NUM FROM Web_ArticleReview WHERE UserName='" + BrineRio.Common.utils.CheckStr(this.LoginID) + "'");
            //已收到回复
            ReplyCount = DbHelper.ExecuteString("SELECT COUNT(*) AS NUM FROM Web_ArticleReview WHERE IsRemark=1 AND UserName='" + BrineRio.Common.utils.CheckStr(this.LoginID) + "'");
            //未读信息
            NonReadMessagCount = DatabaseProvider.GetInstance().GetIndexmessagecount(this.LoginID);
            #endregion

            #region 消费信息
            // This is the default shown when the card search returns no rows.
            userCardPrise = "0.00";
            DataTable dt1 = DatabaseProvider.GetInstance().GetUserCardSearch(-1, "", this.LoginID);
            if (dt1 != null && dt1.Rows.Count > 0)
            {
                userCardPrise = Convert.ToString(dt1.Rows[0]["CardPrise"]);
            }

            // The other groups are sorted by ascending MinScore, so the loop below meets the
            // lowest threshold first.
            DataTable dt_except = DbHelper.ExecuteDataTable("SELECT * FROM Web_UserGroup WHERE ID <> " + gid + " ORDER BY MinScore ASC");


            //获取用户成功订单
            DataTable dt3 = DbHelper.ExecuteDataTable("SELECT SUM([Price]) AS Price FROM [Web_Order] WHERE [StatusID]>0 And [UserName]='" + BrineRio.Common.utils.CheckStr(this.LoginID) + "'");
            // The total of Price over orders with StatusID above 0. It stays 0 when SUM yields
            // NULL because the member has no such orders, which converts to an empty string.
            decimal dePrice = 0;//支付订单
            if (dt3 != null && dt3.Rows.Count > 0)
            {
                if(!string.IsNullOrEmpty(Convert.ToString(dt3.Rows[0]["Price"])))
                {
                    dePrice = Convert.ToDecimal(Convert.ToString(dt3.Rows[0]["Price"]));
                }
            }

            //消费满足条件获取折扣等级
            if (dt_except != null && dt_except.Rows.Count > 0)
            {
                // The loop breaks on its first match, so nodis ends as 0 or 1.
                int nodis = 0;
                for (int i = 0; i < dt_except.Rows.Count; i++)
                {
                    DataRow dr = dt_except.Rows[i];
                    // Groups with MinScore -1 are never offered as a tier.
                    if (Convert.ToString(dr["MinScore"]) == "-1")
                    {
                        continue;
                    }
                    decimal ddiscount = Convert.ToDecimal(dr["MinScore"]);
                    // The first threshold above the member's total is the next tier. For example,
                    // with a total of 300 and thresholds 200, 500 and 1000, the loop picks 500 and
                    // the description shows 200 left to spend. A DisCount of 8 shows as 0.8.
                    if (ddiscount > dePrice)
                    {
                        nodis = nodis + 1;
                        userDisCount = Convert.ToString(Convert.ToInt32(dr["DisCount"]) * 0.1);
                        userYH = lblHui.Text;
                        userDescription = lblReCosume.Text + (ddiscount - dePrice) + lblYuan.Text + Convert.ToString(dr["Name"]) + lblYou.Text;
                        break;
                    }
                }
                // divzj0 is shown when no other group has a threshold above the total, or when
                // there are no other groups at all.
                if(nodis == 0)
                {
                    divzj0.Visible = true;
                }
            }
            else
            {
                divzj0.Visible = true;
            }

            //消费总额
            userConsume = DatabaseProvider.GetInstance().GetOrderTotalByUserName(this.LoginID);
            if (userConsume == "")
            {
                userConsume = "0";
            }
            #endregion

            #region 首页信息
            //常规订单列表
            DataTable dtOrder = DatabaseProvider.GetInstance().GetOrderPageByUserName(this.LoginID, "", 1, 5);
            // Shows the first page of up to five orders.
            if (dtOrder != null && dtOrder.Rows.Count > 0)
            {
                for (int i = 0; i < dtOrder.Rows.Count;i++)
                {
                    string payType = Convert.ToString(dtOrder.Rows[i]["PayName"]);
                    // Any PayName containing this fixed text is replaced with lblPay's text, in
                    // the bound table only.
                    if (payType.Contains("支付宝"))
                    {
                        dtOrder.Rows[i]["PayName"] = lblPay.Text; 
                    }
                }
                this.rpOrder.DataSource = dtOrder;
                this.rpOrder.DataBind();
            }

            //最新公告
            DataView dv = DatabaseProvider.GetInstance().GetIndexnoticesearch("5","","Date","DESC","0"," ID,Title").DefaultView;            
            this.rpNotice.DataSource =dv;
            this.rpNotice.DataBind();


            //资讯活动
            dv = DatabaseProvider.GetInstance().GetIndexactivitysearch("5", "Date", "DESC", "0", " ID,Name").DefaultView;
            this.rpActivity.DataSource = dv;
            this.rpActivity.DataBind();

            //购物帮助
            this.rpHelp.DataSource = DatabaseProvider.GetInstance().GetIndexhelpsearch("TOP 5 ID,Title");
            this.rpHelp.DataBind();
            
            //同类产品推荐
            DataTable pdt = DatabaseProvider.GetInstance().GetProductSearch("", "", "", "", "", "1", "", "", "", "1", "", "");
            if (pdt != null)
            {
                // Keeps only the first six products. Rows are removed from the end backwards, so
                // the remaining indexes stay valid while deleting.
                if (pdt.Rows.Count > 6)
                {
                    for (int i = pdt.Rows.Count - 1; i >= 6; i--)
                    {
                        pdt.Rows.RemoveAt(i);
                    }
                    // AcceptChanges commits the removals before the view is bound.
                    pdt.AcceptChanges();
                }
            }
            this.RpLike.DataSource = pdt.DefaultView;
            this.RpLike.DataBind();
            #endregion            
        }

        #region 留言板
        /// <summary>
        /// 快速留言
        /// </summary>
        protected void btnAddContent_Click(object sender, EventArgs e)
        {
            Gbook info = new Gbook();
            DataTable dt = DatabaseProvider.GetInstance().GetUserByName(this.LoginID);
            info.UserName = this.LoginID;
            // The title is the login name followed by the translated suffix, and the category is
            // fixed to "ly".
            info.Title = this.LoginID+transJsContent("的留言");
            info.MenuID = "ly";
            info.Content = txtContent.Text.Trim();
            info.Telephone = "";
            info.Email = "";
            // Telephone and email stay empty unless the member's row is found.
            if(dt != null && dt.Rows.Count > 0)
            {                
                info.Telephone = Convert.ToString(dt.Rows[0]["Telephone"]);
                info.Email = Convert.ToString(dt.Rows[0]["Email"]);
            }
            info.IP = Page.Request.UserHostAddress;
            DatabaseProvider.GetInstance().InsertGbook(info);
            // The alert text is translated, and the alert leads back to index.aspx.
            BrineRio.Common.utils.JsAlert(transJsContent("成功添加留言"),"index.aspx");
        }
        #endregion
    }
}
