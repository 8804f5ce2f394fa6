/*
 * Adds or edits one help entry in the admin area. Page_Load turns the id query value into an
 * integer string or an empty string. On the first request it binds the help categories and, in
 * edit mode, loads the entry into the form. btnSave_Click checks the title and category, fills a
 * Help object from the form, and either inserts it or updates the entry with that id, then logs
 * the action and shows the success choices.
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
	/// 帮助的添加与修改（帮助管理页的“添加”“修改”转到这里，修改时带 id）
	/// </summary>
	public class System_Help_Operate : BrineRio.Web.UI.AdminPage
	{
		protected DropDownList ddlCategoryID;
		protected TextBox txtTitle;
		protected TextBox txtOrderID;
		protected BrineRio.Control.FCKeditor fckContent;
		protected Button btnSave;
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			// Recomputed on every request, postbacks included, because the field is not kept
			// between requests; "12abc" becomes "" and so means adding, while "012" becomes "12".
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			if (!IsPostBack)
			{
				// The placeholder item has the value "0", which btnSave_Click treats as no
				// category chosen.
				utils.BindSelect(ddlCategoryID, DatabaseProvider.GetInstance().GetHelpCategory().DefaultView, Resources.Resource.PleaseSelect, "0");
				if (id != "")
				{
					DataTable dt = DatabaseProvider.GetInstance().GetHelpById(id);
					if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "System_Help_Manage.aspx"); return; }
					txtTitle.Text = dt.Rows[0]["Title"].ToString();
					txtOrderID.Text = dt.Rows[0]["OrderID"].ToString();
					fckContent.Text = dt.Rows[0]["Content"].ToString();
					ddlCategoryID.SelectedValue = dt.Rows[0]["CategoryID"].ToString();
				}
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			if (txtTitle.Text.Trim() == "" || ddlCategoryID.SelectedValue == "0")
			{
				utils.JsAlert("请输入标题并选择分类！");
				return;
			}
			Help info = new Help();
			info.Title = txtTitle.Text.Trim();
			info.CategoryID = int.Parse(ddlCategoryID.SelectedValue);
			info.Content = fckContent.Text.Replace("''", "'");  // 编辑器的 Text 已把单引号写成两个，这里还原（数据库方法按参数存）
			info.Description = "";
			info.SearchKey = "";
			info.Template = "";
			int order;
			// A blank or non-numeric sort order is saved as 0.
			info.OrderID = int.TryParse(txtOrderID.Text, out order) ? order : 0;
			if (id == "")
			{
				DatabaseProvider.GetInstance().InsertHelp(info);
				RecordAdminLogForAdd();
				utils.ShowSuccess(Resources.Resource.GoOnADD, "System_Help_Operate.aspx", Resources.Resource.ReturnList, "System_Help_Manage.aspx");
			}
			else
			{
				DatabaseProvider.GetInstance().EditHelp(info, id);
				RecordAdminLog("Edit", "ID={" + id + "}");
				utils.ShowSuccess(Resources.Resource.GoOnEdit, "System_Help_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "System_Help_Manage.aspx");
			}
		}
	}
}
