/*
 * Adds or edits an online customer-service entry, chosen by whether the query string carries a
 * numeric id. The tool-type dropdown is filled from the "OnlineTool" menu codes, each with the
 * placeholder value "". Edit mode loads the record and keeps its OrderID in ViewState. A new entry
 * is placed after the current highest order number, and an edited entry keeps its stored order.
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
	/// 在线客服的添加与修改（修改时带 id）
	/// </summary>
	public class Other_OnlineTool_Operate : BrineRio.Web.UI.AdminPage
	{
		protected TextBox txtName;
		protected DropDownList ddlToolType;
		protected TextBox txtToolNumber;
		protected CheckBox cbIsAct;
		protected Button btnSave;
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			if (!IsPostBack)
			{
				// Items use Name as text and Code as value; the placeholder's value "" is what the
				// save check treats as "no type chosen".
				utils.BindSelect(ddlToolType, DatabaseProvider.GetInstance().GetMenuByCode("OnlineTool").DefaultView, Resources.Resource.PleaseSelect, "", "Name", "Code");
				if (id != "")
				{
					DataTable dt = DatabaseProvider.GetInstance().GetOnlineToolById(id);
					if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "Other_OnlineTool_Manage.aspx"); return; }
					txtName.Text = dt.Rows[0]["Name"].ToString();
					txtToolNumber.Text = dt.Rows[0]["ToolNumber"].ToString();
					ddlToolType.SelectedIndex = utils.GetSelectedIndex(ddlToolType, dt.Rows[0]["ToolType"].ToString());
					cbIsAct.Checked = dt.Rows[0]["IsAct"].ToString() == "1";
					// The sort position has no control on the page, so it travels through
					// ViewState and is written back unchanged on edit.
					ViewState["OrderID"] = dt.Rows[0]["OrderID"].ToString();
				}
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			if (txtName.Text.Trim() == "" || txtToolNumber.Text.Trim() == "" || ddlToolType.SelectedValue == "")
			{
				utils.JsAlert("请输入名称、号码并选择类型！");
				return;
			}
			OnlineTool info = new OnlineTool();
			info.Name = utils.CheckStr(txtName.Text.Trim());
			info.ToolNumber = utils.CheckStr(txtToolNumber.Text.Trim());
			info.ToolType = utils.CheckStr(ddlToolType.SelectedValue);
			info.IsAct = cbIsAct.Checked ? 1 : 0;
			if (id == "")
			{
				// A new tool sorts last: if the current maximum is "7", this entry gets 8.
				info.OrderID = int.Parse(DatabaseProvider.GetInstance().GetOnlineToolMaxOrderId()) + 1;
				DatabaseProvider.GetInstance().InsertOnlineTool(info);
				RecordAdminLogForAdd();
				utils.ShowSuccess(Resources.Resource.GoOnADD, "Other_OnlineTool_Operate.aspx", Resources.Resource.ReturnList, "Other_OnlineTool_Manage.aspx");
			}
			else
			{
				// This relies on Page_Load having stored OrderID on the first edit request.
				info.OrderID = int.Parse(ViewState["OrderID"].ToString());
				DatabaseProvider.GetInstance().EditOnlineTool(info, id);
				RecordAdminLog("Edit", "ID={" + id + "}");
				utils.ShowSuccess(Resources.Resource.GoOnEdit, "Other_OnlineTool_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "Other_OnlineTool_Manage.aspx");
			}
		}
	}
}
