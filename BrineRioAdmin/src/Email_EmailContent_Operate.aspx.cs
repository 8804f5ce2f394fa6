using System;
using System.Data;
using System.Web.UI.WebControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Admin
{
	/// <summary>
	/// 邮件内容的添加与修改（修改时带 id）。标题和内容中的变量写作 {表名.字段名}，见邮件变量表、变量字段
	/// </summary>
	public class Email_EmailContent_Operate : BrineRio.Web.UI.AdminPage
	{
		protected TextBox txtTitle;
		protected DropDownList ddlCategoryId;
		protected TextBox txtDescription;
		protected BrineRio.Control.FCKeditor fckContent;
		protected CheckBox cbIsAct;
		protected Repeater rpVariable;
		protected Button btnSave;
		/// <summary>
		/// Holds the id in canonical form, or empty for add mode, and is recomputed on every
		/// request including postbacks.
		/// </summary>
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			// A missing or non-numeric id gives "", which means add mode, and a value such as
			// "007" becomes "7".
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			if (!IsPostBack)
			{
				// The placeholder item has value "0", which the save handler rejects as "no
				// category chosen".
				utils.BindSelect(ddlCategoryId, DatabaseProvider.GetInstance().GetEmailCategory().DefaultView, Resources.Resource.PleaseSelect, "0", "name", "id");
				rpVariable.DataSource = DatabaseProvider.GetInstance().GetEmailVariableFieldSearch(-1, "");
				rpVariable.DataBind();
				if (id != "")
				{
					DataTable dt = DatabaseProvider.GetInstance().GetEmailContentById(id);
					// If the id matches no record, the page shows the failure link back to the
					// list and returns before any field is filled.
					if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "Email_EmailContent_Manage.aspx"); return; }
					txtTitle.Text = dt.Rows[0]["Title"].ToString();
					txtDescription.Text = dt.Rows[0]["Description"].ToString();
					fckContent.Text = dt.Rows[0]["Content"].ToString();
					ddlCategoryId.SelectedValue = dt.Rows[0]["EmailCategoryID"].ToString();
					// IsAct is stored as 1/0, so only "1" checks the box.
					cbIsAct.Checked = dt.Rows[0]["IsAct"].ToString() == "1";
				}
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			if (txtTitle.Text.Trim() == "" || ddlCategoryId.SelectedValue == "0")
			{
				utils.JsAlert("请输入标题并选择分类！");
				return;
			}
			EmailContent info = new EmailContent();
			info.Title = txtTitle.Text.Trim();
			info.Description = txtDescription.Text.Trim();
			info.Content = fckContent.Text.Replace("''", "'");  // 编辑器的 Text 已把单引号写成两个，数据库方法会再转义
			// Because "0" was rejected above, the selected value here is an id from the bound
			// category list.
			info.EmailCategoryID = int.Parse(ddlCategoryId.SelectedValue);
			info.IsAct = cbIsAct.Checked ? 1 : 0;
			// An empty id means add; otherwise the existing record is updated and the log names
			// its id.
			if (id == "")
			{
				DatabaseProvider.GetInstance().InsertEmailContent(info);
				RecordAdminLogForAdd();
				utils.ShowSuccess(Resources.Resource.GoOnADD, "Email_EmailContent_Operate.aspx", Resources.Resource.ReturnList, "Email_EmailContent_Manage.aspx");
			}
			else
			{
				DatabaseProvider.GetInstance().EditEmailContent(info, id);
				RecordAdminLog("Edit", "ID={" + id + "}");
				utils.ShowSuccess(Resources.Resource.GoOnEdit, "Email_EmailContent_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "Email_EmailContent_Manage.aspx");
			}
		}
	}
}
