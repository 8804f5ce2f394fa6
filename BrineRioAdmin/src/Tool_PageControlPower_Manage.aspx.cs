/*
 * Lets an administrator choose a role, then one of that role's pages, and edit whether each
 * control on that page is enabled and visible for the role. The lists form a cascade: Page_Load
 * fills the roles once, a role choice refills the page list, and a page choice loads the
 * control-power rows into the grid. The grid's Visible flag is the shared state that says a role
 * and page pair is loaded, and the submit handler checks it before saving. After saving, both
 * selectors return to their placeholders.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Web.UI;
using BrineRio.Entity;
using BrineRio.Control;

namespace BrineRio.Admin
{
    /// <summary>
    /// 模块的权限管理页面
    /// </summary>
    public class Tool_PageControlPower_Manage : AdminPage
    {
        /// <summary>
        /// Markup-bound controls; ddlPage is only enabled once a role is chosen, and
        /// dgPageControlPower's Visible flag tells the submit handler whether there is anything to
        /// save.
        /// </summary>
        protected ManageHeader PageHead;
        protected HelpCtrl HelpCtrl1;
        protected Label lblRole;
        protected DropDownList ddlRole;
        protected HelpCtrl HelpCtrl2;
        protected Label lblPage;
        protected DropDownList ddlPage;
        protected HelpCtrl HelpCtrl3;
        protected Label lblPageControlPower;
        protected GridView dgPageControlPower;
        protected Button btnAddSubmit;
        protected Panel PanelShow;
        protected UserControl PageBottom;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on the first request, so postbacks keep the selections held in view state
            // instead of being reset.
            if (!IsPostBack)
            {
                InitRoleCombox();
            }
        }

        /// <summary>
        /// 设置角色下拉列表
        /// </summary>
        private void InitRoleCombox()
        {
            // Each list starts with a placeholder item valued -1, which the handlers below treat
            // as "nothing chosen".
            DataTable dt = DatabaseProvider.GetInstance().GetRoleAll();
            ListItem li = new ListItem();
            ddlRole.Items.Clear();
            li.Value = "-1";
            li.Text = Resources.Resource.PleaseSelect;
            ddlRole.Items.Add(li);
            foreach (DataRow dr in dt.Rows)
            {
                li = new ListItem();
                li.Value = dr["ID"].ToString();
                li.Text = dr["Name"].ToString();
                ddlRole.Items.Add(li);
            }

            // The page list is cut back to its placeholder, disabled, and the grid is hidden, so
            // the cascade always restarts from the role.
            ddlPage.Items.Clear();
            li = new ListItem();
            li.Value = "-1";
            li.Text = Resources.Resource.PleaseSelect;
            ddlPage.Items.Add(li);

            ddlPage.Enabled = false;
            dgPageControlPower.Visible = false;
        }
        /// <summary>
        /// 角色下拉菜单选中时事件
        /// </summary>
        protected void ddlRole_SelectedIndexChanged(object sender, EventArgs e)
        {
            int intRoleID = Convert.ToInt32(ddlRole.SelectedValue);
            // The reset happens before the -1 check, so choosing the role placeholder leaves no
            // stale page list or grid behind.
            ddlPage.SelectedValue = "-1";
            ddlPage.Enabled = false;
            dgPageControlPower.Visible = false;
            if (intRoleID == -1) return;

            // Rebuilt from scratch each time so pages of the previously chosen role do not remain
            // selectable.
            ddlPage.Items.Clear();
            ListItem li = new ListItem();
            li.Text = Resources.Resource.PleaseSelect;
            li.Value = "-1";
            ddlPage.Items.Add(li);

            DataTable dt = DatabaseProvider.GetInstance().GetPageByRoleId(intRoleID);
            foreach (DataRow dr in dt.Rows)
            {
                li = new ListItem();
                li.Value = dr["ID"].ToString();
                li.Text = dr["Name"].ToString();
                ddlPage.Items.Add(li);
            }
            ddlPage.Enabled = true;
        }
        /// <summary>
        /// 页面下拉菜单选中时事件
        /// </summary>
        protected void ddlPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            int intPageID = Convert.ToInt32(ddlPage.SelectedValue);
            // The role is read again because the control-power rows depend on the role and page
            // pair.
            int intRoleID = Convert.ToInt32(ddlRole.SelectedValue);

            if (intPageID == -1)
            {
                dgPageControlPower.Visible = false;
            }
            else
            {
                DataTable dt = DatabaseProvider.GetInstance().GetPageControlPower(intRoleID, intPageID);
                DataColumn dColumn = new DataColumn();
                // Boolean columns are added for the grid; a stored 1 becomes true and any other
                // number false, e.g. EnableValue 1 gives IsEnable true, 0 or 2 give false.
                dt.Columns.Add("IsEnable", typeof(Boolean));
                dt.Columns.Add("IsVisible", typeof(Boolean));

                foreach (DataRow dr in dt.Rows)
                {
                    dr["IsEnable"] = (Convert.ToInt32(dr["EnableValue"]) == 1);
                    dr["IsVisible"] = (Convert.ToInt32(dr["VisibleValue"]) == 1);
                }

                dgPageControlPower.DataSource = dt.DefaultView;
                dgPageControlPower.DataBind();
                dgPageControlPower.Visible = true;
            }
        }
        /// <summary>
        /// 提交添加权限记录事件
        /// </summary>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            // A hidden grid means no role and page pair has been loaded, so the click does
            // nothing.
            if (!dgPageControlPower.Visible) return;

            int intRoleID = Convert.ToInt32(ddlRole.SelectedValue);
            int intPageID = Convert.ToInt32(ddlPage.SelectedValue);

            // The grid control itself, not a table, is handed over together with the role and page
            // IDs.
            int intRecordCount = DatabaseProvider.GetInstance().UpdatePageControlPower(intRoleID, intPageID, dgPageControlPower);
            // Resets both selectors and hides the grid, so the next edit starts again from the
            // role.
            InitRoleCombox();
        }

    }

}
