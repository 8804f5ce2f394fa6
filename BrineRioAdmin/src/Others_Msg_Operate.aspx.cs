/*
 * Sends an internal message from the logged-in admin to a named member. When the query string
 * carries a numeric id, the first request instead shows that message read-only and hides the save
 * button. Saving requires a recipient and a title, checks that the recipient exists by name, and
 * then inserts the message and logs the action.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Admin
{
	/// <summary>
	/// 给会员发站内消息；带 id 时只查看该消息
	/// </summary>
	public class Others_Msg_Operate : BrineRio.Web.UI.AdminPage
	{
		protected TextBox txtMsgTo;
		protected TextBox txtTitle;
		protected TextBox txtContent;
		protected Button btnSave;

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			if (!IsPostBack && int.TryParse(Request.QueryString["id"], out n))
			{
				DataTable dt = DatabaseProvider.GetInstance().GetUserMsgById(n.ToString());
				if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "Others_Msg_Manage.aspx"); return; }
				txtMsgTo.Text = dt.Rows[0]["MsgTo"].ToString();
				txtTitle.Text = dt.Rows[0]["Title"].ToString();
				txtContent.Text = dt.Rows[0]["Content"].ToString();
				// View mode locks all three fields and hides save, so the page cannot resend the
				// message.
				txtMsgTo.ReadOnly = txtTitle.ReadOnly = txtContent.ReadOnly = true;
				btnSave.Visible = false;
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			string msgTo = txtMsgTo.Text.Trim();
			if (msgTo == "" || txtTitle.Text.Trim() == "")
			{
				utils.JsAlert("请输入接收会员和标题！");
				return;
			}
			// The recipient must match an existing user name; otherwise nothing is inserted.
			if (DatabaseProvider.GetInstance().GetUserByName(msgTo).Rows.Count == 0)
			{
				utils.JsAlert("会员 " + msgTo + " 不存在！");
				return;
			}
			UserMsg info = new UserMsg();
			// The sender is the current admin's login id, not a value taken from the form.
			info.SendName = LoginID;
			info.MsgTo = msgTo;
			info.Title = txtTitle.Text.Trim();
			// The content is stored untrimmed and may be empty.
			info.Content = txtContent.Text;
			DatabaseProvider.GetInstance().InsertUserMsg(info);
			RecordAdminLogForAdd();
			utils.ShowSuccess(Resources.Resource.GoOnADD, "Others_Msg_Operate.aspx", Resources.Resource.ReturnList, "Others_Msg_Manage.aspx");
		}
	}
}
