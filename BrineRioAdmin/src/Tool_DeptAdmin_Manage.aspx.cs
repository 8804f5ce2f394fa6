/*
 * Searches admin users and moves chosen users from one department to another. On first load,
 * InitDept fills three department lists from the same query and BindData shows all admins. Picking
 * a source department in ddlOldDept fills chkUserList with that department's users.
 * btnAddSubmit_Click then validates, collects the ticked user IDs into a comma list, updates them
 * to the ddlNewDept department and records an admin log entry. ValidateSubmit runs the panel's
 * custom validators by hand, and these use ValidateDropDownList and ValidateTextBox as their
 * server checks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public partial class Tool_DeptAdmin_Manage : BrineRio.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Both calls run only on the first GET; on postback the lists and grid are
                // restored from view state.
                InitDept();

                BindData();
            }
        }

        /// <summary>
        ///  数据库绑定
        /// </summary>
        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetAdminAll().DefaultView;

            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }


        /// <summary>
        /// 部门绑定
        /// </summary>
        private void InitDept()
        {
            // Each list gets its own ListItem instance, because a ListItem carries its own
            // Selected state, and sharing one across lists would link their selections.
            DataView dv = DatabaseProvider.GetInstance().GetDepartmentAll().DefaultView;
            foreach (DataRow drTemp in dv.Table.Rows)
            {
                ListItem liTemp = new ListItem();
                liTemp.Text = drTemp["Name"].ToString().Trim();
                liTemp.Value = drTemp["ID"].ToString().Trim();
                ddlDept.Items.Add(liTemp);

                liTemp = new ListItem();
                liTemp.Text = drTemp["Name"].ToString().Trim();
                liTemp.Value = drTemp["ID"].ToString().Trim();
                ddlOldDept.Items.Add(liTemp);

                liTemp = new ListItem();
                liTemp.Text = drTemp["Name"].ToString().Trim();
                liTemp.Value = drTemp["ID"].ToString().Trim();
                ddlNewDept.Items.Add(liTemp);
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string name = txtTrueName.Text.Trim();
            // Converted outside the try, so a non-numeric selected value throws instead of showing
            // the search-failed alert.
            int deptId = Convert.ToInt32(ddlDept.SelectedValue);
            try
            {
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetAdminSearch(-1, name, deptId).DefaultView;
                GridViewShow.DataBind();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrSearchFail);
            }
        }

        protected void ddlOldDept_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The user list is cleared first, so an invalid or failed selection leaves it
                // empty, not stale.
                chkUserList.Items.Clear();
                // "-1" is the placeholder entry; the validator is forced invalid so the method
                // stops before any query.
                if (ddlOldDept.SelectedValue == "-1") cvOldDept.IsValid = false;
                if (!cvOldDept.IsValid) return;

                int depId = Convert.ToInt32(ddlOldDept.SelectedValue);
                DataTable dtTemp = DatabaseProvider.GetInstance().GetAdminSearch(-1, "", depId);
                foreach (DataRow drTemp in dtTemp.Rows)
                {
                    ListItem liTemp = new ListItem();
                    liTemp.Text = drTemp["TrueName"].ToString();
                    liTemp.Value = drTemp["ID"].ToString();

                    chkUserList.Items.Add(liTemp);
                }
            }
            catch {}
        }

        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            string ids = "";
            // Converted before validation runs, so the selected value must already be numeric.
            int deptId = Convert.ToInt32(ddlNewDept.SelectedValue);

            bool IsPageValid = ValidateSubmit();
            if (!IsPageValid) return;

            try
            {
                foreach (ListItem li in chkUserList.Items)
                {
                    if (li.Selected) ids += li.Value.ToString() + ",";
                }

                if (ids == "")
                {
                    utils.JsAlert("请选择相关人员！");
                    return;
                }

                // Drops the trailing comma: ticked IDs 3 and 7 build "3,7," and become "3,7".
                ids = ids.Substring(0, ids.Length - 1);
                DatabaseProvider.GetInstance().UpdateAdminDept(ids, deptId);

                // Logged only after UpdateAdminDept returns without throwing; any exception skips
                // the log and the reset and shows the failure alert.
                RecordAdminLog("Edit", "ID={" + ids + "}, OldDeptName={" + ddlOldDept.SelectedItem.Text + "}, NewDeptName={" + ddlNewDept.SelectedItem.Text + "}");
                ddlOldDept.SelectedIndex = -1;
                ddlNewDept.SelectedIndex = -1;
                chkUserList.Items.Clear();
                BindData();
            }
            catch
            {
                utils.JsAlert(Resources.Resource.MsgErrOperateFail);
            }
        }

        /// <summary>
        /// 验证
        /// </summary>
        /// <returns></returns>
        private bool ValidateSubmit()
        {
            bool IsPageValid = true;
            CustomValidator vd = null;
            // Only direct children of PanelShow are checked, and only when their runtime type's
            // full name matches exactly. Derived types and validators nested deeper are skipped.
            // Every matching validator runs, even after one fails.
            foreach (System.Web.UI.Control ct in PanelShow.Controls)
            {
                if (ct.GetType().FullName == "System.Web.UI.WebControls.CustomValidator")
                {
                    vd = (CustomValidator)ct;
                    vd.Validate();
                    IsPageValid = IsPageValid && vd.IsValid;
                }
            }
            return IsPageValid;
        }

        /// <summary>
        /// 验证数据  -1是默认值
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        protected void ValidateDropDownList(object source, ServerValidateEventArgs args)
        {
            // Valid for any value except the "-1" placeholder.
            args.IsValid = (args.Value != "-1");
        }

        /// <summary>
        /// 验证文本框  不能为空
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        protected void ValidateTextBox(object source, ServerValidateEventArgs args)
        {
            // Only an empty string fails; whitespace counts as valid.
            args.IsValid = args.Value.Length != 0;
        }

        protected void btnReset_Click(object sender, EventArgs e)
        {
            // A fresh GET rebuilds the lists and grid, which clears every selection.
            Response.Redirect("Tool_DeptAdmin_Manage.aspx");
        }
    }
}
