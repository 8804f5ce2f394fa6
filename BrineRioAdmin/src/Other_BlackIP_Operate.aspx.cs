/*
 * Adds or edits an IP blacklist entry, chosen by whether the query string carries a numeric id.
 * The entry holds a start and end IP, an optional start and end date, and the message shown to
 * blocked visitors. Edit mode loads the dates as yyyy-MM-dd and leaves a box blank when the stored
 * value is not a DateTime. Saving requires both IPs to parse as addresses and the message to be
 * non-empty. A date box may be left blank, but if it is filled it must parse; then the entry is
 * inserted or updated.
 */
using System;
using System.Data;
using System.Net;
using System.Web.UI.WebControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Admin
{
	/// <summary>
	/// IP黑名单的添加与修改（修改时带 id）：IP 段、有效时间、被禁止的访问者看到的提示
	/// </summary>
	public class Other_BlackIP_Operate : BrineRio.Web.UI.AdminPage
	{
		protected TextBox txtStart;
		protected TextBox txtEnd;
		protected TextBox txtStartTime;
		protected TextBox txtEndTime;
		protected TextBox txtContent;
		protected Button btnSave;
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			if (!IsPostBack && id != "")
			{
				DataTable dt = DatabaseProvider.GetInstance().GetBlackIPById(id);
				if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "Other_BlackIP_Manage.aspx"); return; }
				txtStart.Text = dt.Rows[0]["Start"].ToString();
				txtEnd.Text = dt.Rows[0]["End"].ToString();
				// A database null is not a DateTime, so a missing date shows as an empty box
				// instead of throwing on the cast.
				txtStartTime.Text = dt.Rows[0]["StartTime"] is DateTime ? ((DateTime)dt.Rows[0]["StartTime"]).ToString("yyyy-MM-dd") : "";
				txtEndTime.Text = dt.Rows[0]["EndTime"] is DateTime ? ((DateTime)dt.Rows[0]["EndTime"]).ToString("yyyy-MM-dd") : "";
				txtContent.Text = dt.Rows[0]["Content"].ToString();
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			IPAddress ip;
			DateTime d;
			string start = txtStart.Text.Trim(), end = txtEnd.Text.Trim();
			// The same variable takes both parse results, since only success matters; the stored
			// values are the trimmed strings, not the parsed addresses.
			if (!IPAddress.TryParse(start, out ip) || !IPAddress.TryParse(end, out ip) || txtContent.Text.Trim() == "")
			{
				utils.JsAlert("请输入正确的起止IP和提示内容！");
				return;
			}
			// A blank date is allowed; a non-blank one must parse, and the parsed value is thrown
			// away here.
			if ((txtStartTime.Text.Trim() != "" && !DateTime.TryParse(txtStartTime.Text, out d)) || (txtEndTime.Text.Trim() != "" && !DateTime.TryParse(txtEndTime.Text, out d)))
			{
				utils.JsAlert("时间格式如 2024-01-01！");
				return;
			}
			BlackIP info = new BlackIP();
			info.Start = start;
			info.End = end;
			// These parses cannot fail, because the text was checked above; a blank box leaves the
			// entity property unset.
			if (txtStartTime.Text.Trim() != "") info.StartTime = DateTime.Parse(txtStartTime.Text);
			if (txtEndTime.Text.Trim() != "") info.EndTime = DateTime.Parse(txtEndTime.Text);
			// Only the message goes through utils.CheckStr; the IP strings were already limited to
			// parsable addresses.
			info.Content = utils.CheckStr(txtContent.Text.Trim());
			if (id == "")
			{
				DatabaseProvider.GetInstance().InsertBlackIP(info);
				RecordAdminLogForAdd();
				utils.ShowSuccess(Resources.Resource.GoOnADD, "Other_BlackIP_Operate.aspx", Resources.Resource.ReturnList, "Other_BlackIP_Manage.aspx");
			}
			else
			{
				DatabaseProvider.GetInstance().EditBlackIP(info, id);
				RecordAdminLog("Edit", "ID={" + id + "}");
				utils.ShowSuccess(Resources.Resource.GoOnEdit, "Other_BlackIP_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "Other_BlackIP_Manage.aspx");
			}
		}
	}
}
