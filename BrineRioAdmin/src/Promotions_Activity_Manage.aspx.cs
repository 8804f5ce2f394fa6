/*
 * Lists promotional activities in a grid and lets the admin search, add, edit and delete them.
 * Every bind of the list first runs IsCloseActivity, which marks activities whose end day has
 * passed as finished, so the grid reads rows after that update. Search passes the filter controls
 * straight to GetActivitySearch. Add and edit redirect to the operate page, and edit puts the
 * checked IDs in the query string. Delete checks the comma-separated IDs from the CheckedIDS
 * hidden field with IsIDList, then deletes, rebinds and writes the admin log. FormatState turns a
 * flag column into a display label.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BrineRio.Web.UI;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public partial class Promotions_Activity_Manage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps the grid's view state and the admin's
            // selections on postbacks.
            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// The close pass runs before the list is read, so an activity that ended yesterday already
        /// shows as finished in this same bind.
        /// </summary>
        private void BindData()
        {
            IsCloseActivity();//及时关闭已经结束的活动
            GridViewShow.DataSource = DatabaseProvider.GetInstance().GetActivitySearch(-1, "", -1, -1, -1, -1, -1, "", "", "", "").DefaultView;
            GridViewShow.DataBind();
        }
        protected void IsCloseActivity()
        {
            // Uses the same argument set as BindData, so it scans the same rows the grid will
            // show.
            DataTable dt = DatabaseProvider.GetInstance().GetActivitySearch(-1, "", -1, -1, -1, -1, -1, "", "", "", "");
            string ActivityID = string.Empty;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The comparison is by calendar day, so an activity runs through its end day;
                // any Enddate that can't be parsed throws.
                if (Convert.ToDateTime(dt.Rows[i]["Enddate"].ToString()).Date < DateTime.Now.Date)
                {
                    // IDs are collected with a trailing comma; for example, ended activities 3 and
                    // 7 give "3,7,", which is trimmed to "3,7" below.
                    ActivityID += dt.Rows[i]["ID"].ToString() + ",";
                }
            }
            // When nothing has ended, the update call is skipped entirely.
            if (ActivityID != "")
            {
                ActivityID = ActivityID.Substring(0, ActivityID.Length - 1);
                //把活动修改为自动结束！
                DatabaseProvider.GetInstance().UpdateIsCloseActivity(ActivityID);
            }
        }
        /// <summary>
        /// A flag that isn't an Int32 counts as 0. An unknown key, or a flag other than 0 or 1,
        /// falls through to an empty string. For example, ("IsFinish", "1") returns the finished
        /// label and ("IsFinish", "x") the unfinished one.
        /// </summary>
        public string FormatState(string strKey, string strFlag)
        {
            int intFlag = 0;
            if (utils.IsInt32(strFlag))
                intFlag = Convert.ToInt32(strFlag);

            switch (strKey)
            {
                case "IsBindProduct":
                    if (intFlag == 0)
                        return "不依附商品";
                    else if (intFlag == 1)
                        return "依附商品";
                    break;
                case "IsFinish":
                    if (intFlag == 0)
                        return "未结束";
                    else if (intFlag == 1)
                        return "已结束";
                    break;
                case "BonusGift":
                    if (intFlag == 0)
                        return "没有";
                    else if (intFlag == 1)
                        return "有";
                    break;
                case "BonusCard":
                    if (intFlag == 0)
                        return "没有";
                    else if (intFlag == 1)
                        return "有";
                    break;
                case "BonusScore":
                    if (intFlag == 0)
                        return "没有";
                    else if (intFlag == 1)
                        return "有";
                    break;
            }
            return "";
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // There is no catch here, so a non-numeric dropdown value or a data error propagates
            // out of the handler.
            GridViewShow.DataSource = DatabaseProvider.GetInstance().GetActivitySearch(-1, txtName.Text.Trim(), Convert.ToInt32(ddlIsBindProduct.SelectedValue), Convert.ToInt32(ddlIsFinish.SelectedValue), Convert.ToInt32(ddlBonusGift.SelectedValue), Convert.ToInt32(ddlBonusCard.SelectedValue), Convert.ToInt32(ddlBonusScore.SelectedValue), txtMinStart.Text, txtMaxStart.Text, txtMinEnd.Text, txtMaxEnd.Text).DefaultView;
            GridViewShow.DataBind();
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Promotions_Activity_Operate.aspx");
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            Response.Redirect("Promotions_Activity_Operate.aspx?id={0}".Replace("{0}",CheckedIDS.Value));
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            string strId = CheckedIDS.Value;
            // An empty or malformed selection is rejected with an alert before any delete reaches
            // the database.
            if (!IsIDList(strId))
            {
                utils.JsAlert(Resources.Resource.MsgErrDeleteFail);
                return;
            }
            DatabaseProvider.GetInstance().DelForID("Web_Activity", strId);
            BindData();
            // The log is written after the rebind, so only a delete that didn't throw is recorded.
            RecordAdminLog("Del", "ID={" + strId + "}");
        }

        /// <summary>
        /// Returns true only when the string is non-empty and every comma-separated piece, once
        /// trimmed, passes utils.IsInt32. For example, "4, 9" is checked as "4" and "9".
        /// </summary>
        private static bool IsIDList(string strIDS)
        {
            if (string.IsNullOrEmpty(strIDS))
                return false;
            foreach (string strID in strIDS.Split(','))
            {
                if (!utils.IsInt32(strID.Trim()))
                    return false;
            }
            return true;
        }
    }
}
