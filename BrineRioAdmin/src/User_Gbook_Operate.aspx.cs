/*
 * Shows one guestbook message and saves an admin reply to it. Page_Load runs on every request,
 * including the save postback, so it parses the id and reloads the message before btnSave_Click
 * uses the id. The message fields are filled only on the first request.
 */
using System;
using System.Data;
using BrineRio.Common;
using BrineRio.Data;

namespace BrineRio.Admin
{
	/// <summary>
	/// 回复留言（带 id），从 User_GBook_Manage 的回复进入
	/// </summary>
	public partial class User_Gbook_Operate : BrineRio.Web.UI.AdminPage
	{
		private const string strReturnPage = "User_GBook_Manage.aspx";
		private long id;

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			// 列表里勾选了多条时 id 不是一个数字
			DataTable dt = long.TryParse(Request.QueryString["id"], out id) ? DatabaseProvider.GetInstance().GetGbookSearch(id, "", "", "", -1, -1, "", "") : null;
			// A failed parse leaves id at 0 and dt null, so a bad id and an id with no message
			// both end in the failure message.
			if (dt == null || dt.Rows.Count == 0)
			{
				utils.ShowFail(new string[] { Resources.Resource.ReturnList, strReturnPage }, "请选择一条留言！");
				return;
			}
			if (!IsPostBack)
			{
				DataRow dr = dt.Rows[0];
				lblTitle.Text = Server.HtmlEncode(dr["Title"].ToString());
				lblMenuName.Text = dr["MenuName"].ToString();
				lblUserName.Text = Server.HtmlEncode(dr["UserName"].ToString());
				lblDate.Text = dr["Date"].ToString();
				lblContent.Text = Server.HtmlEncode(dr["Content"].ToString());
				txtRemark.Text = dr["Remark"].ToString();
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			if (txtRemark.Text.Trim() == "")
			{
				utils.JsAlert("请输入回复内容！");
				return;
			}
			DatabaseProvider.GetInstance().GBookRemark(id, txtRemark.Text.Trim());
			RecordAdminLog("Edit", "ID={" + id + "}");
			utils.ShowSuccess(Resources.Resource.ReturnList, strReturnPage);
		}
	}
}
