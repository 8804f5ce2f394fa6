/*
 * Adds or edits a telephone record in the admin area. Page_Load normalises the id query value,
 * binds the deal statuses from the TelRecordStatus menu and defaults the listener to the logged-in
 * admin. When editing, it copies the stored record into the form and keeps its UserName in view
 * state. btnSave_Click requires a title and a phone number, builds a TelRecord stamped with the
 * current time, and inserts it or updates the record with that id. On edit it carries the stored
 * UserName through.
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
	/// 电话记录的添加与修改（修改时带 id）
	/// </summary>
	public class TelphoneRecord_TelRecord_Operate : BrineRio.Web.UI.AdminPage
	{
		protected TextBox txtTelTitle;
		protected TextBox txtTelUser;
		protected TextBox txtTelephone;
		protected TextBox txtContent;
		protected TextBox txtListenUser;
		protected DropDownList ddlDealStatus;
		protected TextBox txtRemark;
		protected Button btnSave;
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			// A non-integer id becomes "" and the page works in add mode.
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			if (!IsPostBack)
			{
				utils.BindSelect(ddlDealStatus, DatabaseProvider.GetInstance().GetMenuByCode("TelRecordStatus").DefaultView, "", "", "Name", "Code");
				// Drops the entry at index 0 after binding, so the first remaining status is the
				// default selection.
				ddlDealStatus.Items.RemoveAt(0);
				txtListenUser.Text = LoginID;
				if (id != "")
				{
					DataTable dt = DatabaseProvider.GetInstance().GetTelephoneRecordById(id);
					if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "TelphoneRecord_TelRecord_Manage.aspx"); return; }
					DataRow row = dt.Rows[0];
					txtTelTitle.Text = row["TelTitle"].ToString();
					txtTelUser.Text = row["TelUser"].ToString();
					txtTelephone.Text = row["Telephone"].ToString();
					txtContent.Text = row["Content"].ToString();
					txtListenUser.Text = row["ListenUser"].ToString();
					txtRemark.Text = row["Remark"].ToString();
					ddlDealStatus.SelectedIndex = utils.GetSelectedIndex(ddlDealStatus, row["DealStatus"].ToString());
					// Held in view state because the form has no field for it; only the edit path
					// reads it back.
					ViewState["UserName"] = row["UserName"].ToString();
				}
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			if (txtTelTitle.Text.Trim() == "" || txtTelephone.Text.Trim() == "")
			{
				utils.JsAlert("请输入主题和电话！");
				return;
			}
			TelRecord info = new TelRecord();
			info.TelTitle = txtTelTitle.Text.Trim();
			info.TelUser = txtTelUser.Text.Trim();
			info.Telephone = txtTelephone.Text.Trim();
			info.Content = txtContent.Text;
			info.ListenUser = txtListenUser.Text.Trim();
			info.Remark = txtRemark.Text;
			// Throws if the selected value is not an integer, including when the list is empty and
			// SelectedValue is "".
			info.DealStatus = int.Parse(ddlDealStatus.SelectedValue);
			// The timestamp is reset to now on edits as well as on inserts.
			info.Date = DateTime.Now;
			if (id == "")
			{
				DatabaseProvider.GetInstance().InsertTelephoneRecord(info);
				RecordAdminLogForAdd();
				utils.ShowSuccess(Resources.Resource.GoOnADD, "TelphoneRecord_TelRecord_Operate.aspx", Resources.Resource.ReturnList, "TelphoneRecord_TelRecord_Manage.aspx");
			}
			else
			{
				info.UserName = Convert.ToString(ViewState["UserName"]);
				DatabaseProvider.GetInstance().EditTelephoneRecord(info, id);
				RecordAdminLog("Edit", "ID={" + id + "}");
				utils.ShowSuccess(Resources.Resource.GoOnEdit, "TelphoneRecord_TelRecord_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "TelphoneRecord_TelRecord_Manage.aspx");
			}
		}
	}
}
