/*
 * Edits the membership of one email group, given by a numeric id. Every request first checks that
 * the group exists. On the first request the page lists all users in a checklist and ticks the
 * users already in the group. Saving replaces the membership as a whole: it removes every existing
 * member row and then inserts one row for each ticked user.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BrineRio.Common;
using BrineRio.Data;

namespace BrineRio.Admin
{
	/// <summary>
	/// 邮件组成员：勾选属于该组（id）的会员，保存时先清空再写入所勾选的会员
	/// </summary>
	public class Email_EmailGroupUser_Operate : BrineRio.Web.UI.AdminPage
	{
		protected Label lblGroup;
		protected CheckBoxList cblUser;
		protected Button btnSave;
		private string id = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			base.IsLogin();
			int n;
			id = int.TryParse(Request.QueryString["id"], out n) ? n.ToString() : "";
			// Without an id no query is made, and the empty table sends the request down the
			// failure path.
			DataTable group = id == "" ? new DataTable() : DatabaseProvider.GetInstance().GetEmailGroupById(id);
			if (group.Rows.Count == 0)
			{
				utils.ShowFail(Resources.Resource.ReturnList, "Email_EmailGroup_Manage.aspx");
				return;
			}
			if (!IsPostBack)
			{
				lblGroup.Text = group.Rows[0]["Name"].ToString();
				cblUser.DataSource = DatabaseProvider.GetInstance().GetUserAll();
				cblUser.DataTextField = "Name";
				// The value is the user name, so both the pre-checking below and the saved rows
				// are keyed by name.
				cblUser.DataValueField = "Name";
				cblUser.DataBind();
				foreach (DataRow dr in DatabaseProvider.GetInstance().GetEmailGroupUser(id).Rows)
				{
					ListItem item = cblUser.Items.FindByValue(dr["UserName"].ToString());
					// If a stored member no longer appears in the user list, it is skipped and
					// will be dropped on the next save.
					if (item != null) item.Selected = true;
				}
			}
		}

		protected void btnSave_Click(object sender, EventArgs e)
		{
			// The delete must run before the inserts so that unticked users leave the group; with
			// nothing ticked, the group ends up empty.
			DatabaseProvider.GetInstance().DeleteEmailGroupUser(id);
			foreach (ListItem item in cblUser.Items)
			{
				if (item.Selected)
					DatabaseProvider.GetInstance().InsertEmailGroupUser(id, item.Value);
			}
			RecordAdminLog("Edit", "ID={" + id + "}");
			utils.ShowSuccess(Resources.Resource.GoOnEdit, "Email_EmailGroupUser_Operate.aspx?id=" + id, Resources.Resource.ReturnList, "Email_EmailGroup_Manage.aspx");
		}
	}
}
