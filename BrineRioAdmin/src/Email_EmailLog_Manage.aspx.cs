/*
 * Lists the email send log in a grid and deletes the rows the user checked, then binds the grid
 * again so it shows the remaining rows.
 */
using System;
using System.Data;
using BrineRio.Data;

namespace BrineRio.Admin
{
	/// <summary>
	/// 邮件发送记录（Web_EmailLog），群发成功页的返回列表连到这里
	/// </summary>
	public partial class Email_EmailLog_Manage : BrineRio.Web.UI.AdminPage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			if (!IsPostBack)
			{
				BindData();
			}
		}

		private void BindData()
		{
			GridViewShow.DataSource = DatabaseProvider.GetInstance().GetEmailLog().DefaultView;
			GridViewShow.DataBind();
		}

		/// <summary>
		/// 发送状态：0 定时待发，1 成功，2 失败
		/// </summary>
		public string FormatStatus(string status)
		{
			// "1" gives success and "2" gives failure; any other value, including "0" or an empty
			// string, shows as pending.
			return status == "1" ? "成功" : status == "2" ? "失败" : "待发送";
		}

		protected void btnDel_Click(object sender, EventArgs e)
		{
			// The checked-ID string from the hidden field is passed to the delete and to the log
			// exactly as received.
			DatabaseProvider.GetInstance().DeleteEmailLog(CheckedIDS.Value);
			RecordAdminLog("Del", "ID={" + CheckedIDS.Value + "}");
			BindData();
		}
	}
}
