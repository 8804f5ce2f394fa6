/*
 * Changes the password of a card identified by the id query value. First load stores that value in
 * ViewState["Number"]. The change button looks the card up by it, decodes the stored password
 * through utils.DeCodeCardPassword and compares it with the entered old password. Only on a match
 * does it save the new one and redirect, and any exception in that handler is swallowed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;

using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;


namespace BrineRio.NewMember
{
    public partial class User_UserCardPassword : MemberPage
    {
        #region 变量-页面元素声明
        
        /// <summary>
        /// Both a successful change and the return button go back to this page.
        /// </summary>
        private const string strReturnPage = "User_UserCard_Manage.aspx";

        #endregion

        #region 页面初始化
        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitPage();
            }
        }

        private void InitPage()
        {

            try
            {
                // The QueryString indexer returns null for a missing key rather than throwing, so
                // Number can be null here.
                ViewState["Number"] = this.Page.Request.QueryString["id"];
            }
            catch
            {
                ViewState["Number"] = "";
            }
        }

        #endregion

        #region 密码修改
        
        protected void btnChgPsw_Click(object sender, EventArgs e)
        {
            DataTable userinfo = null;
            string Number = "";
            string sOldPass = "";
            string sPass01 = "";
            try
            {

                Number = (string)ViewState["Number"];
                sOldPass = txtOldPass.Text.Trim();
                sPass01 = txtPass01.Text.Trim();

                // An empty result alerts with the no-card text and stops before any password is
                // read.
                userinfo = DatabaseProvider.GetInstance().GetUserCardSearch(-1L, Number, "");
                if (userinfo == null || userinfo.Rows.Count <= 0)
                {
                    utils.JsAlert(transJsContent(lblNoCard.Text));
                    return;
                }
                
                userinfo = utils.DeCodeCardPassword(userinfo);
                // The trimmed input must equal the decoded password exactly, case included.
                if (userinfo.Rows[0]["Password"].ToString() != sOldPass)
                {
                    utils.JsAlert(transJsContent(lblPwdPass.Text));
                    return;
                }
                // Only the first new-password box is read here.
                DatabaseProvider.GetInstance().UserCardChangePass(Number, sPass01);
                Response.Redirect(strReturnPage);
            }
            catch
            {
            }
        }

        #endregion

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            Response.Redirect(strReturnPage);
        }

        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
    }
}
