/*
 * Adds or edits a search keyword with its count, type and visibility. On the first request
 * Page_Load fills the type list from the SearchType menu. With a numeric id it also copies the
 * stored keyword into the form and locks the type. btnSave_Click inserts when there is no id and
 * edits otherwise.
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
	/// 搜索关键字的添加与修改（修改时带 id）
	/// </summary>
	public class System_SearchKey_Operate : BrineRio.Web.UI.AdminPage
	{
		protected TextBox txtName;
		protected TextBox txtCount;
		protected DropDownList ddlType;
		protected CheckBox cbIsShow;
		protected Button btnSave;
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			if (!IsPostBack)
			{
				utils.BindSelect(ddlType, DatabaseProvider.GetInstance().GetMenuByCode("SearchType").DefaultView, Resources.Resource.PleaseSelect, "", "name", "code");
				// The first entry of the bound list is dropped; whatever stays selected is later
				// passed to int.Parse, so the menu codes must be integers.
				ddlType.Items.RemoveAt(0);
				if (id != "")
				{
					DataTable dt = DatabaseProvider.GetInstance().GetSearchKeyById(id);
					if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "System_SearchKey_Manage.aspx"); return; }
					txtName.Text = dt.Rows[0]["Name"].ToString();
					txtCount.Text = dt.Rows[0]["Count"].ToString();
					ddlType.SelectedValue = dt.Rows[0]["Type"].ToString();
					// The type stays fixed once a keyword exists: the list is disabled on edit,
					// and btnSave_Click still writes ddlType.SelectedValue.
					ddlType.Enabled = false;
					cbIsShow.Checked = dt.Rows[0]["IsShow"].ToString() == "1";
				}
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			if (txtName.Text.Trim() == "")
			{
				utils.JsAlert("请输入关键字！");
				return;
			}
			SearchKey info = new SearchKey();
			info.Name = txtName.Text.Trim();
			int count;
			// A blank or non-numeric count such as "x" is saved as 0, and IsDel is reset to 0 on
			// both add and edit.
			info.Count = int.TryParse(txtCount.Text, out count) ? count : 0;
			info.Type = int.Parse(ddlType.SelectedValue);
			info.IsShow = cbIsShow.Checked ? 1 : 0;
			info.IsDel = 0;
			if (id == "")
			{
				DatabaseProvider.GetInstance().InsertSearchKey(info);
				RecordAdminLogForAdd();
				utils.ShowSuccess(Resources.Resource.GoOnADD, "System_SearchKey_Operate.aspx", Resources.Resource.ReturnList, "System_SearchKey_Manage.aspx");
			}
			else
			{
				DatabaseProvider.GetInstance().EditSearchKey(info, id);
				RecordAdminLog("Edit", "ID={" + id + "}");
				utils.ShowSuccess(Resources.Resource.GoOnEdit, "System_SearchKey_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "System_SearchKey_Manage.aspx");
			}
		}
	}
}
