/*
 * Sends a message from the logged-in member, either as a reply when the query string carries a
 * message id or to "admin" when it does not. The recipient is kept in ViewState["SendName"]
 * between page load and the send click, and the send handler refuses to insert when it is empty.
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


using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Web.UI;
namespace BrineRio.NewMember
{
    /// <summary>
    /// 收件箱发短信
    /// </summary>
    public partial class User_Message_Operate : MemberPage
    {

        #region 页面载入


        protected void Page_Load(object sender, EventArgs e)
        {
            Title = transJsContent("发送短信");
            bool isParamCorrect = true;
            // An id that is present must be an Int32, or the page alerts and skips initialisation;
            // with no id, the recipient is set to "admin" on every request, postbacks included.
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                if (!utils.IsInt32(Request.QueryString["id"]))
                {
                    isParamCorrect = false;
                }
            }
            else
            {
                ViewState["SendName"] = "admin";
            }
            if (!isParamCorrect)
            {
                utils.JsAlert(transJsContent(lblParam.Text));
            }
            else if (!IsPostBack)
            {
                InitPage();
            }
        }
        #region 页面初始化=========================================
        private void InitPage()
        {
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                // If the message is found, its sender becomes the recipient and the title is
                // prefilled with a "RE: " prefix; if not, SendName stays unset and sending is
                // refused.
                DataTable dt = DatabaseProvider.GetInstance().GetMessageById(Request.QueryString["id"], CookieLoginIDTemp);
                if (dt != null && dt.Rows.Count > 0)
                {
                    ViewState["SendName"] = Convert.ToString(dt.Rows[0]["SendName"]);
                    this.txtTitle.Text = "RE: " + Convert.ToString(dt.Rows[0]["Title"]);
                }
            }
        }
        #endregion
        #endregion



        #region 发送短信
        protected void btnSend_Click(object sender, EventArgs e)
        {
            string SendName = Convert.ToString(ViewState["SendName"]);
            // Convert.ToString(null) returns "", so a missing ViewState entry takes the refusal
            // branch.
            if (SendName != "")
            {
                UserMsg um = new UserMsg();
                um = GetInfo();
                // The recipient is set after GetInfo, which fills only the title, content and
                // sender.
                um.MsgTo = SendName;
                DatabaseProvider.GetInstance().InsertUserMsg(um);
                utils.JsAlert(transJsContent(lblSendSuccess.Text), "User_Message_Manage.aspx");
            }
            else
            {
                utils.JsAlert(transJsContent(lblChoice.Text));
            }
        }
        #endregion
        #region 值传递
        private UserMsg GetInfo()
        {
            UserMsg Entity = new UserMsg();
            Entity.Title = utils.CheckStr(txtTitle.Text);
            Entity.Content = utils.CheckStr(txtContent.Text);
            // The sender is always the logged-in LoginID, not anything taken from the form.
            Entity.SendName = LoginID;

            return Entity;
        }
        #endregion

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
