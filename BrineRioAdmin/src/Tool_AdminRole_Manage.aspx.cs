/*
 * Admin page for assigning roles to administrators. On first load it fills the department list,
 * the role drop-down and the role checkbox list, then binds the grid with all admin-role rows.
 * Choosing a department loads that department's admins into ddlTrueName, and choosing an admin
 * ticks the roles they already hold. Submitting sends the ticked role IDs as one comma-separated
 * string to UpdateAdminRole and rebinds the grid. The search button filters the grid by name and
 * role.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;
using BrineRio.Entity;


namespace BrineRio.Admin
{
    public partial class Tool_AdminRole_Manage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists and the grid are filled only on the first request; postbacks rely on the
            // controls keeping the items they already hold.
            if (Page.IsPostBack == false)
            {
                InitComboBox();
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据源
        /// </summary>
        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetAdminRoleAll().DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        private void InitComboBox()
        {
            DataView source;
            try
            {
                source = DatabaseProvider.GetInstance().GetDepartmentAll().DefaultView;
                // The rows of the underlying table are read rather than the view; each becomes an
                // item with the trimmed Name as its text and the ID as its value. Any database
                // failure is swallowed, so the list keeps only the items it already had.
                foreach (DataRow row in source.Table.Rows)
                {
                    ListItem item = new ListItem();
                    item.Text = row["Name"].ToString().Trim();
                    item.Value = row["ID"].ToString().Trim();
                    ddlDept.Items.Add(item);
                }
            }
            catch { }


            try
            {
                source = DatabaseProvider.GetInstance().GetRoleAll().DefaultView;
                foreach (DataRow row in source.Table.Rows)
                {
                    ListItem item = new ListItem();
                    item.Text = row["Name"].ToString().Trim();
                    item.Value = row["ID"].ToString().Trim();
                    ddlRole.Items.Add(item);

                    // A second ListItem is built for chkRoleList instead of reusing the first, so
                    // ticking a role in one list does not change the selection in the other.
                    item = new ListItem();
                    item.Text = row["Name"].ToString().Trim();
                    item.Value = row["ID"].ToString().Trim();
                    chkRoleList.Items.Add(item);
                }
            }
            catch { }

        }

        /// <summary>
        /// 搜索按钮的Click事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string TrueName = txtTrueName.Text.Trim();
            // Convert.ToInt32 runs outside the try, so a non-numeric selected value throws here
            // instead of showing the search-failure alert.
            int RoleId = Convert.ToInt32(ddlRole.SelectedValue);
            try
            {
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetAdminRoleSearch(TrueName, RoleId, -1).DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrSearchFail);
            }
        }


        /// <summary>
        /// 部门下拉列表框的SelectedIndexChanged事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        protected void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The name list is reset to a single placeholder with value -1, the value
                // ValidateDropDownList rejects. This happens before any early return, so names
                // from the previously chosen department never remain.
                ddlTrueName.Items.Clear();
                ListItem item = new ListItem();
                item.Text = Resources.Resource.PleaseSelect;
                item.Value = "-1";
                ddlTrueName.Items.Add(item);
                if (ddlDept.SelectedValue == "-1")
                {
                    // Marking cvDept invalid makes the next check return early, leaving only the
                    // placeholder in the list.
                    cvDept.IsValid = false;
                }

                if (cvDept.IsValid == false)
                {
                    return;
                }

                int intDeptId = Convert.ToInt32(ddlDept.SelectedValue);
                // Each returned row becomes an item with TrueName as its text and ID as its value.
                DataTable dt = DatabaseProvider.GetInstance().GetAdminSearch(-1, "", intDeptId);

                foreach (DataRow dr in dt.Rows)
                {
                    ListItem itm = new ListItem();
                    itm.Text = dr["TrueName"].ToString();
                    itm.Value = dr["ID"].ToString();
                    ddlTrueName.Items.Add(itm);
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// 姓名下拉列表框的SelectedIndexChanged事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        protected void ddlTrueName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                if (ddlTrueName.SelectedValue == "-1")
                {
                    cvTrueName.IsValid = false;
                }

                if (cvDept.IsValid == false)
                {
                    return;
                }

                int intAdminId = Convert.ToInt32(ddlTrueName.SelectedValue);
                DataTable dt = DatabaseProvider.GetInstance().GetAdminRoleSearch("", -1, intAdminId);

                // All boxes are cleared first, so roles from the previously chosen admin do not
                // stay ticked.
                foreach (ListItem item in chkRoleList.Items)
                {
                    item.Selected = false;
                }


                // Each row's RoleId is compared as a string against every checkbox value; for
                // example, a row with RoleId 3 ticks the box whose value is "3".
                foreach (DataRow dr in dt.Rows)
                {
                    foreach (ListItem item in chkRoleList.Items)
                    {
                        if (item.Value == dr["RoleId"].ToString())
                        {
                            item.Selected = true;
                        }
                    }
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// 确定按钮的Click事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            if (chkRoleList.SelectedItem == null)
            {
                utils.JsAlert("请选择所属权限组！");
            }

            // ValidateSubmit runs the CustomValidators in PanelShow; if the department or name is
            // still the -1 placeholder, it fails and nothing is saved.
            if (!ValidateSubmit())
            {
                return;
            }

            int intAdminId = Convert.ToInt32(ddlTrueName.SelectedValue); ;
            string strRoleId = "";
            try
            {

                // Ticked values are joined with a trailing comma, so roles 2 and 5 give "2,5,". If
                // nothing is ticked, the method returns before the update.
                foreach (ListItem item in chkRoleList.Items)
                {
                    if (item.Selected)
                        strRoleId += item.Value.ToString() + ",";
                }

                if (strRoleId == "")
                    return;

                // The Substring drops the final comma, turning "2,5," into "2,5" for
                // UpdateAdminRole.
                strRoleId = strRoleId.Substring(0, strRoleId.Length - 1);

                int i = DatabaseProvider.GetInstance().UpdateAdminRole(intAdminId, strRoleId);
                RecordAdminLog("Edit", "ID={" + intAdminId + "}, ");

                // After a save, the selections and ticks are reset and the grid is reloaded so it
                // shows the new assignment.
                ddlDept.SelectedIndex = -1;
                ddlTrueName.SelectedIndex = -1;
                foreach (ListItem item in chkRoleList.Items)
                {
                    item.Selected = false;
                }
                
                BindData();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrInsertFail);
            }
        }




        /// <summary>
        /// 用于验证数据是否符合要求
        /// </summary>
        private bool ValidateSubmit()
        {
            bool validateResult = true;
            CustomValidator cv = null;
            foreach (System.Web.UI.Control ctrl in PanelShow.Controls)
            {
                // Only direct children of PanelShow whose runtime type name is exactly this are
                // validated; &= keeps the result false once any validator fails.
                if (ctrl.GetType().FullName == "System.Web.UI.WebControls.CustomValidator")
                {
                    cv = (CustomValidator)ctrl;
                    cv.Validate();
                    validateResult &= cv.IsValid;
                }
            }
            return validateResult;
        }



        protected void ValidateDropDownList(Object source, ServerValidateEventArgs args)
        {
            // A server-side check for drop-downs: the -1 placeholder fails and any other value
            // passes.
            args.IsValid = args.Value != "-1";
        }

        protected void ValidateTextBox(Object source, ServerValidateEventArgs args)
        {
            // Fails only when the value is empty.
            args.IsValid = args.Value.Length != 0;
        }

    }
}
