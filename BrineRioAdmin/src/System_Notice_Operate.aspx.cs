/*
 * Adds or edits a notice with a title, an author and rich-text content. Page_Load loads the stored
 * values into the form on the first request that has a numeric id. btnSave_Click passes the title
 * and author through utils.CheckStr, takes the editor text as it is, and then inserts or updates.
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
	/// 公告的添加与修改（修改时带 id）
	/// </summary>
	public class System_Notice_Operate : BrineRio.Web.UI.AdminPage
	{
		protected TextBox txtTitle;
		protected TextBox txtAuthor;
		protected BrineRio.Control.FCKeditor fckContent;
		protected Button btnSave;
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			if (!IsPostBack && id != "")
			{
				DataTable dt = DatabaseProvider.GetInstance().GetNoticeById(id);
				if (dt.Rows.Count == 0) { utils.ShowFail(Resources.Resource.ReturnList, "System_Notice_Manage.aspx"); return; }
				txtTitle.Text = dt.Rows[0]["Title"].ToString();
				txtAuthor.Text = dt.Rows[0]["Author"].ToString();
				fckContent.Text = dt.Rows[0]["Content"].ToString();
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			if (txtTitle.Text.Trim() == "")
			{
				utils.JsAlert("请输入标题！");
				return;
			}
			NoticeInfo info = new NoticeInfo();
			info.Title = utils.CheckStr(txtTitle.Text.Trim());
			info.Author = utils.CheckStr(txtAuthor.Text.Trim());
			info.Content = fckContent.Text;  // 编辑器的 Text 已把单引号写成两个
			// The date is reset to the current time on every save, so editing a notice also
			// changes its date.
			info.Date = DateTime.Now;
			if (id == "")
			{
				DatabaseProvider.GetInstance().InsertNotice(info);
				RecordAdminLogForAdd();
				utils.ShowSuccess(Resources.Resource.GoOnADD, "System_Notice_Operate.aspx", Resources.Resource.ReturnList, "System_Notice_Manage.aspx");
			}
			else
			{
				// Here the id comes before the record, the reverse of the Edit methods on the
				// other pages.
				DatabaseProvider.GetInstance().UpdateNotice(id, info);
				RecordAdminLog("Edit", "ID={" + id + "}");
				utils.ShowSuccess(Resources.Resource.GoOnEdit, "System_Notice_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "System_Notice_Manage.aspx");
			}
		}
	}
}
