/*
 * Adds or edits a vote with a title, a date range, a single- or multiple-choice flag, and options
 * entered one per line. Saving trims the lines, drops blank ones and requires at least two options
 * and a start date no later than the end date. Adding inserts the vote and then its options with
 * count 0 and order 1..n. Editing matches the new lines to the stored options by position: it
 * updates the overlapping rows and keeps their vote counts, inserts any extra lines and deletes
 * any leftover rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Admin
{
	/// <summary>
	/// 投票的添加与修改（修改时带 id）；选项每行一个，修改时按行更新已有选项，多出的行添加，少了的删除
	/// </summary>
	public class Other_Vote_Operate : BrineRio.Web.UI.AdminPage
	{
		protected TextBox txtTitle;
		protected TextBox txtStartDate;
		protected TextBox txtEndDate;
		protected RadioButtonList rblIsRadio;
		protected TextBox txtOptions;
		protected Button btnSave;
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			if (!IsPostBack && id != "")
			{
				DataTable dt = DatabaseProvider.GetInstance().GetVoteById(id);
				if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "Other_Vote_Manage.aspx"); return; }
				txtTitle.Text = dt.Rows[0]["Title"].ToString();
				txtStartDate.Text = Convert.ToDateTime(dt.Rows[0]["StartDate"]).ToString("yyyy-MM-dd");
				txtEndDate.Text = Convert.ToDateTime(dt.Rows[0]["EndDate"]).ToString("yyyy-MM-dd");
				// Any stored value other than "1" selects "0", so the list always gets one of its
				// two items.
				rblIsRadio.SelectedValue = dt.Rows[0]["IsRadio"].ToString() == "1" ? "1" : "0";
				// Each option name is followed by "\n", which the save handler splits on.
				foreach (DataRow row in DatabaseProvider.GetInstance().GetVoteOptionByVoteId(id).Rows)
					txtOptions.Text += row["Name"] + "\n";
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			DateTime start, end;
			List<string> options = new List<string>();
			// Trimming also removes a trailing "\r" left by "\r\n" line ends, and blank lines are
			// skipped.
			foreach (string line in txtOptions.Text.Split('\n'))
				if (line.Trim() != "") options.Add(line.Trim());
			if (txtTitle.Text.Trim() == "" || options.Count < 2)
			{
				utils.JsAlert("请输入标题和至少两个选项！");
				return;
			}
			// A start date equal to the end date is accepted; only a start after the end is
			// rejected.
			if (!DateTime.TryParse(txtStartDate.Text, out start) || !DateTime.TryParse(txtEndDate.Text, out end) || start > end)
			{
				utils.JsAlert("请输入正确的开始和结束时间！");
				return;
			}
			Vote info = new Vote();
			info.Title = txtTitle.Text.Trim();
			info.StartDate = start;
			info.EndDate = end;
			info.IsRadio = int.Parse(rblIsRadio.SelectedValue);
			IDataProvider db = DatabaseProvider.GetInstance();
			if (id == "")
			{
				// The first cell of the returned table is taken as the new vote's id, and options
				// are then linked to it.
				string voteId = db.InsertVote(info).Rows[0][0].ToString();
				for (int i = 0; i < options.Count; i++)
					db.InsertVoteOptionByVoteId(voteId, options[i], "0", (i + 1).ToString());
				RecordAdminLogForAdd();
				utils.ShowSuccess(Resources.Resource.GoOnADD, "Other_Vote_Operate.aspx", Resources.Resource.ReturnList, "Other_Vote_Manage.aspx");
			}
			else
			{
				db.EditVote(info, id);
				DataTable old = db.GetVoteOptionByVoteId(id);
				for (int i = 0; i < Math.Max(options.Count, old.Rows.Count); i++)
				{
					if (i >= options.Count) db.DeleteVoteOption(old.Rows[i]["id"].ToString());
					else if (i >= old.Rows.Count) db.InsertVoteOptionByVoteId(id, options[i], "0", (i + 1).ToString());
					else db.EditVoteOption(old.Rows[i]["id"].ToString(), options[i], old.Rows[i]["Count"].ToString(), (i + 1).ToString());
				}
				RecordAdminLog("Edit", "ID={" + id + "}");
				utils.ShowSuccess(Resources.Resource.GoOnEdit, "Other_Vote_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "Other_Vote_Manage.aspx");
			}
		}
	}
}
