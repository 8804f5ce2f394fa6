/*
 * Shows one message to the logged-in member, chosen by the id query value. Page_Load alerts on a
 * non-integer id; on the first request, InitPage updates the message's status and then reads its
 * sender, title, date and content into labels. Without an id nothing is loaded.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.NewMember
{
    public class User_Message_View : BrineRio.Web.UI.MemberPage
    {
        protected Label lblTitle;
        protected Label lblContent;
        protected Label lblSendName;
        protected Label lblTime;
        protected Label lblParam;

        protected void Page_Load(object sender, EventArgs e)
        {
            bool blHaveParam = true;
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                if (!utils.IsInt32(Request.QueryString["id"]))
                {
                    blHaveParam = false;
                }
            }

            if (!blHaveParam)
            {
                utils.JsAlert(transJsContent(lblParam.Text));
            }
            else
            {
                if (!IsPostBack)
                {
                    InitPage();
                }
            }
        }

        private void InitPage()
        {
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                // The status update runs before the read, and both calls also receive the member's
                // LoginID.
                DatabaseProvider.GetInstance().UpdateMessageStatus(Request.QueryString["id"], this.LoginID);

                DataTable dt = DatabaseProvider.GetInstance().GetMessageBySendId(Request.QueryString["id"], this.LoginID);
                // If no row comes back, the labels keep their markup text.
                if (dt != null && dt.Rows.Count > 0)
                {
                    lblSendName.Text = Convert.ToString(dt.Rows[0]["SendName"]);
                    lblTitle.Text = Convert.ToString(dt.Rows[0]["Title"]);
                    lblTime.Text = Convert.ToString(dt.Rows[0]["Date"]);
                    lblContent.Text = Convert.ToString(dt.Rows[0]["Content"]);
                }
            }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
    }
}
