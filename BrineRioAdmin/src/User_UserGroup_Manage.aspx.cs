/*
 * Lists member groups and deletes the selected group after moving or guarding its members.
 * BindData adds a NewValue column showing MinScore, or a special-group label when MinScore is
 * negative, and sorts by ID descending. Delete treats a group with minScore -1 as special and
 * refuses while any user belongs to it. For any other group it first moves its users to another
 * non-special group, then calls DeleteUserGroup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Admin
{
	/// <summary>
	/// 会员组管理页
	/// </summary>
	public partial class User_UserGroup_Manage : BrineRio.Web.UI.AdminPage
    {
        #region 成员

        /// <summary>
        /// 新增页
        /// </summary>
        const string strAddPage = "User_UserGroup_Operate.aspx";
        /// <summary>
        /// 编辑页
        /// </summary>
        const string strEditPage = "User_UserGroup_Operate.aspx";

        #endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
            if (!IsPostBack)
			{
                BindData();
			}
        }

		private void BindData()
		{
            DataTable dt = null;

            dt = DatabaseProvider.GetInstance().GetUserGroupAll();

            // NewValue is filled row by row: MinScore "500" gives "500", "-1" gives the
            // special-group label, and an empty MinScore counts as 0, so NewValue becomes that
            // empty text.
            dt.Columns.Add("NewValue", typeof(string));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int intMinScore = 0;
                if (dt.Rows[i]["MinScore"].ToString() != "")
                {
                    intMinScore = Convert.ToInt32(dt.Rows[i]["MinScore"].ToString());
                }
                else
                {
                    intMinScore = 0;
                }
                if (intMinScore >= 0)
                {
                    dt.Rows[i]["NewValue"] = dt.Rows[i]["MinScore"].ToString();
                }
                else
                {
                    dt.Rows[i]["NewValue"] = "特殊会员组";
                }
            }

			// The sort is set on DefaultView, which the grid binds to, so the newest ID comes
			// first.
			dt.DefaultView.Sort="ID DESC";
			GridViewShow.DataSource=dt.DefaultView;
			GridViewShow.DataBind();
		}

        public string FormatDefaultState(string strFlag)
        {
            if (strFlag == "0")
                return Resources.Resource.IsDefault_0;
            else if (strFlag == "1")
                return Resources.Resource.IsDefault_1;
            else
                return "";
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect(strAddPage);
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            Response.Redirect(strEditPage + "?id=" + CheckedIDS.Value);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string strSql = string.Empty;
            string strCount = string.Empty;
            string strUpdateSql = string.Empty;
            // The whole selection must be one numeric id; a list or other non-numeric text throws
            // here before any query runs.
            int intGroupID = Convert.ToInt32(CheckedIDS.Value);

            strSql = "SELECT COUNT(*) FROM Web_UserGroup WHERE minScore = -1 AND id = " + intGroupID;

            strCount = BrineRio.Data.DbHelper.ExecuteString(strSql);

            // ExecuteString returns the count as text, so it is compared with the string "0".
            if (strCount != "0")//要删除的为特殊会员组
            {
                strSql = "SELECT COUNT(*) FROM Web_User WHERE groupid = " + intGroupID;

                strCount = BrineRio.Data.DbHelper.ExecuteString(strSql);

                if (strCount != "0")//有正常会员
                {
                    utils.JsAlert("该会员组下还有有会员，无法删除！");
                    return;
                }
            }
            else//普通等级会员组，会员转到其他等级
            {
                // The target is the non-special group, other than this one, that comes first by
                // ascending discount; if no such group exists, the users are not moved.
                strSql = "SELECT TOP 1 ID FROM Web_UserGroup WHERE minScore <> -1 AND id <> " + intGroupID + " ORDER BY discount";

                DataTable dt = BrineRio.Data.DbHelper.ExecuteDataTable(strSql);

                if (dt.Rows.Count != 0)
                {
                    strSql = "UPDATE Web_User SET groupid = " + dt.Rows[0][0].ToString() + " WHERE groupid = " + intGroupID;

                    BrineRio.Data.DbHelper.ExecuteNonQuery(strSql);
                }
            }

            try
            {
                string strID = CheckedIDS.Value;

                // DeleteUserGroup receives the raw CheckedIDS string, and BindData then reloads
                // the list.
                DatabaseProvider.GetInstance().DeleteUserGroup(strID);


                BindData();

            }
            catch
            {
            }
        }

	}
}
