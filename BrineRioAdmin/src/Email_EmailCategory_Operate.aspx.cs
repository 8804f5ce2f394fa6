/*
 * Adds or edits an e-mail category. Page_Load keeps a numeric id from the query string and, on
 * first load, fills the text boxes from the matching category row. btnSave_Click inserts a
 * category when id is empty, or updates the one with that id, then logs the action and shows a
 * success page.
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
	/// 邮件类别的添加与修改（修改时带 id）
	/// </summary>
	public class Email_EmailCategory_Operate : BrineRio.Web.UI.AdminPage
	{
		protected TextBox txtName;
		protected TextBox txtDescription;
		protected Button btnSave;
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			// Page_Load runs on postbacks too, so btnSave_Click sees this id. Only a number passes
			// int.TryParse and reaches the Select filter; "3a" becomes "" and the page acts as an
			// add form.
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			if (!IsPostBack && id != "")
			{
				DataRow[] rows = DatabaseProvider.GetInstance().GetEmailCategory().Select("id = " + id);
				if (rows.Length == 0) { utils.ShowFail(Resources.Resource.ReturnList, "Email_EmailCategory_Manage.aspx"); return; }
				txtName.Text = rows[0]["name"].ToString();
				txtDescription.Text = rows[0]["Description"].ToString();
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			if (txtName.Text.Trim() == "")
			{
				utils.JsAlert("请输入分类名！");
				return;
			}
			// 值作为参数传给数据库，不再转义
			EmailCategory info = new EmailCategory();
			info.Name = txtName.Text.Trim();
			info.Description = txtDescription.Text.Trim();
			if (id == "")
			{
				DatabaseProvider.GetInstance().InsertEmailCategory(info);
				RecordAdminLogForAdd();
				utils.ShowSuccess(Resources.Resource.GoOnADD, "Email_EmailCategory_Operate.aspx", Resources.Resource.ReturnList, "Email_EmailCategory_Manage.aspx");
			}
			else
			{
				DatabaseProvider.GetInstance().EditEmailCategory(info, id);
				RecordAdminLog("Edit", "ID={" + id + "}");
				utils.ShowSuccess(Resources.Resource.GoOnEdit, "Email_EmailCategory_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "Email_EmailCategory_Manage.aspx");
			}
		}
	}
}
