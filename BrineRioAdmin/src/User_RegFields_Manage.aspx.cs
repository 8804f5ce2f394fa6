/*
 * Lists the user registration fields in a grid, turns their stored codes into display text, and
 * applies toolbar actions to the ids held in the CheckedIDS hidden field. On the first request
 * BindData reads every field through the data provider and binds up to 100 rows a page. Add and
 * edit hand off to the operate page. Delete and show-toggle write through the provider and then
 * redirect back here, so the list reloads as a fresh request. The up and down buttons reorder a
 * row in place, rebind, and re-check the row that moved.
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

namespace BrineRio.Admin
{
    public partial class User_RegFields_Manage : BrineRio.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Binding only on the first request keeps postbacks from querying again; each button
            // handler either redirects or rebinds by itself.
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            DataTable dt = DatabaseProvider.GetInstance().GetUserRegFields();
            GridViewShow.DataSource = dt.DefaultView;
            // GridView.Rows holds only the rows of the current page, so the re-check loop in
            // SaveOrderChange can only find the moved row among these first 100.
            GridViewShow.PageSize = 100;
            GridViewShow.DataBind();
        }

        /// <summary>
        /// 检测是否必填
        /// </summary>
        /// <param name="isNeed"></param>
        /// <returns></returns>
        public static string CheckIsNeed(string isNeed)
        {
            string str = string.Empty;
            // Codes "1" and "2" both give the red required label and "0" gives the green optional
            // one; any other value, null included, matches no case and returns the empty string.
            switch (isNeed)
            {
                case "0":
                    str = "<font color=green>非必填</font>";
                    break;
                case "1":
                    str = "<font color=red>必填</font>";
                    break;
                case "2":
                    str = "<font color=red>必填</font>";
                    break;
            }
            return str;
        }

        /// <summary>
        /// 检测是否显示
        /// </summary>
        /// <param name="isShow"></param>
        /// <returns></returns>
        public static string CheckIsShow(string isShow)
        {
            string str = string.Empty;
            // "0" gives the red hidden label and "1" the green shown label; any other code returns
            // the empty string.
            switch (isShow)
            {
                case "0":
                    str = "<font color=red>不显示</font>";
                    break;
                case "1":
                    str = "<font color=green>显示</font>";
                    break;
            }

            return str;
        }

        /// <summary>
        /// 检测输入框类型
        /// </summary>
        /// <param name="inputType"></param>
        /// <returns></returns>
        public static string CheckInputType(string inputType)
        {
            string str = string.Empty;
            // Codes "0" to "5" name the input kind: free text, number, radio, checkbox, drop-down
            // and date. For example, "4" gives the drop-down label, and an unknown code gives the
            // empty string.
            switch (inputType)
            {
                case "0":
                    str = "无限制文本输入框";
                    break;
                case "1":
                    str = "数字输入框";
                    break;
                case "2":
                    str = "单选框";
                    break;
                case "3":
                    str = "复选框";
                    break;
                case "4":
                    str = "下拉选择";
                    break;
                case "5":
                    str = "日期选择";
                    break;
            }
            return str;
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("User_RegFields_Operate.aspx");
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            Response.Redirect("User_RegFields_Operate.aspx?id=" + CheckedIDS.Value);
        }

        protected void btnDelStatus_Click(object sender, EventArgs e)
        {
            string str = CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteUserFields(CheckedIDS.Value);
            // Redirecting reloads the page as a new GET, so !IsPostBack is true and BindData shows
            // the updated rows.
            Response.Redirect("User_RegFields_Manage.aspx");
        }

        protected void btnShow_Click(object sender, EventArgs e)
        {
            DatabaseProvider.GetInstance().UpdateUserFieldsShowStatus(CheckedIDS.Value);
            Response.Redirect("User_RegFields_Manage.aspx");
        }

        protected void btnDown_Click(object sender, EventArgs e)
        {
            SaveOrderChange("down");
        }

        protected void btnUp_Click(object sender, EventArgs e)
        {
            SaveOrderChange("up");
        }

        /// <summary>
        /// 修改顺序
        /// </summary>
        /// <param name="direct"></param>
        private void SaveOrderChange(string direct)
        {
            this.ViewState["CheckedID"] = CheckedIDS.Value;

            string sql = string.Empty;

            // MoveDate fills sql through the ref parameter, so it must run before MoveDataByStr,
            // which applies that statement to the Web_UserRegFields table.
            GridViewShow.MoveDate(CheckedIDS.Value, direct, ref sql);
            DatabaseProvider.GetInstance().MoveDataByStr(sql, "Web_UserRegFields");

 
			// The grid is rebound here rather than through a redirect so the re-check step below
			// can run on this same response.
			DataTable dt = DatabaseProvider.GetInstance().GetUserRegFields();
			GridViewShow.DataSource=dt.DefaultView;
            GridViewShow.PageSize = 100;
			GridViewShow.DataBind();
			

            if (this.ViewState["CheckedID"] != null)
            {
                for (int i = 0; i < GridViewShow.Rows.Count; i++)
                {
                    // The cast expects every row to contain an HtmlInputCheckBox with the id
                    // CheckBoxID; if FindControl returns null, reading ckb.Value throws.
                    HtmlInputCheckBox ckb = (HtmlInputCheckBox)GridViewShow.Rows[i].FindControl("CheckBoxID");

                    // A row is checked only when its value equals the whole saved CheckedIDS
                    // string.
                    if (ckb.Value == this.ViewState["CheckedID"].ToString())
                    {
                        ckb.Checked = true;
                    }
                }
            }
        }
    }
}
