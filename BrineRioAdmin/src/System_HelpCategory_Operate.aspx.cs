/*
 * Adds or edits a top-level help category. On the first request with a numeric id, Page_Load
 * copies the stored name, order and SEO fields into the boxes. The id is read again on each
 * postback, so btnSave_Click can choose between insert and edit.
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
	/// 帮助分类的添加与修改（一级分类；修改时带 id）
	/// </summary>
	public class System_HelpCategory_Operate : BrineRio.Web.UI.AdminPage
	{
		protected TextBox txtName;
		protected TextBox txtOrderID;
		protected TextBox txtSeoKeywords;
		protected TextBox txtSeoDescription;
		protected Button btnSave;
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			if (!IsPostBack && id != "")
			{
				DataTable dt = DatabaseProvider.GetInstance().GetHelpCategoryById(id);
				// An id with no matching row goes to the failure message, and the boxes are not
				// filled.
				if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "System_HelpCategory_Manage.aspx"); return; }
				txtName.Text = dt.Rows[0]["Name"].ToString();
				txtOrderID.Text = dt.Rows[0]["OrderID"].ToString();
				txtSeoKeywords.Text = dt.Rows[0]["SeoKeywords"].ToString();
				txtSeoDescription.Text = dt.Rows[0]["SeoDescription"].ToString();
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			if (txtName.Text.Trim() == "")
			{
				utils.JsAlert("请输入分类名称！");
				return;
			}
			HelpCategory info = new HelpCategory();
			info.Name = utils.CheckStr(txtName.Text.Trim());
			info.SeoKeywords = utils.CheckStr(txtSeoKeywords.Text);
			info.SeoDescription = utils.CheckStr(txtSeoDescription.Text);
			// Template and Family are blank, Level is 1 and HeadID is 0 on both add and edit, so
			// every category saved here is stored as first level.
			info.Template = "";
			info.Family = "";
			info.Level = 1;
			info.HeadID = 0;
			int order;
			// A blank or non-numeric order, such as "abc", is saved as 0.
			info.OrderID = int.TryParse(txtOrderID.Text, out order) ? order : 0;
			if (id == "")
			{
				DatabaseProvider.GetInstance().InsertHelpCategory(info);
				RecordAdminLogForAdd();
				utils.ShowSuccess(Resources.Resource.GoOnADD, "System_HelpCategory_Operate.aspx", Resources.Resource.ReturnList, "System_HelpCategory_Manage.aspx");
			}
			else
			{
				DatabaseProvider.GetInstance().EditHelpCategory(info, id);
				RecordAdminLog("Edit", "ID={" + id + "}");
				utils.ShowSuccess(Resources.Resource.GoOnEdit, "System_HelpCategory_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "System_HelpCategory_Manage.aspx");
			}
		}
	}
}
