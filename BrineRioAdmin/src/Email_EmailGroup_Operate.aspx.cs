/*
 * Adds or edits an email group, chosen by whether the query string carries a numeric id. The
 * existing name and description are loaded only on the first request in edit mode. Saving requires
 * a name, passes both fields through utils.CheckStr, and then inserts or updates. It then logs the
 * action and shows a success page that links back to this form or to the group list.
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
	/// 邮件组的添加与修改（修改时带 id）
	/// </summary>
	public class Email_EmailGroup_Operate : BrineRio.Web.UI.AdminPage
	{
		protected TextBox txtName;
		protected TextBox txtDescription;
		protected Button btnSave;
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			// Both conditions must hold: postbacks keep the edited text, and add mode has nothing
			// to load.
			if (!IsPostBack && id != "")
			{
				DataTable dt = DatabaseProvider.GetInstance().GetEmailGroupById(id);
				if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "Email_EmailGroup_Manage.aspx"); return; }
				txtName.Text = dt.Rows[0]["Name"].ToString();
				txtDescription.Text = dt.Rows[0]["Description"].ToString();
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			if (txtName.Text.Trim() == "")
			{
				utils.JsAlert("请输入组名！");
				return;
			}
			EmailGroup info = new EmailGroup();
			info.Name = utils.CheckStr(txtName.Text.Trim());
			// The description may be empty; only the name is required above.
			info.Description = utils.CheckStr(txtDescription.Text.Trim());
			if (id == "")
			{
				DatabaseProvider.GetInstance().InsertEmailGroup(info);
				RecordAdminLogForAdd();
				utils.ShowSuccess(Resources.Resource.GoOnADD, "Email_EmailGroup_Operate.aspx", Resources.Resource.ReturnList, "Email_EmailGroup_Manage.aspx");
			}
			else
			{
				// Edit mode updates the record with the id parsed in Page_Load on this same
				// postback.
				DatabaseProvider.GetInstance().EditEmailGroup(info, id);
				RecordAdminLog("Edit", "ID={" + id + "}");
				utils.ShowSuccess(Resources.Resource.GoOnEdit, "Email_EmailGroup_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "Email_EmailGroup_Manage.aspx");
			}
		}
	}
}
