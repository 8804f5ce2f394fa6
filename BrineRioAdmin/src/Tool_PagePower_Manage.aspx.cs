/*
 * Edits which pages each role may access. On the first request InitComboBox fills a role dropdown
 * and a checkbox list of all pages; BindData does nothing. Picking a role, or pressing reset, runs
 * the validators, shows the page panel and ticks the pages stored for that role through
 * GetPagePowerSearch. Submitting sends the ticked page IDs as one comma-separated string to
 * UpdatePagePower, logs the change and returns the form to its no-role state.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;


namespace BrineRio.Admin
{
    public class Tool_PagePower_Manage : BrineRio.Web.UI.AdminPage
    {
        protected ManageHeader PageHead;
        protected Label lblRole;
        protected DropDownList ddlRoleAdd;
        protected Sample.Web.UI.Compatibility.CustomValidator cvRoleAdd;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected Label lblPageAdd;
        protected Button btnSelectAll;
        protected Button btnSelectNoAll;
        protected CheckBoxList chkPageAdd;
        protected Panel pnlPage;
        protected Button btnAddSubmit;
        protected Button btnReset;
        protected System.Web.UI.HtmlControls.HtmlTable OperateTable;
        protected Panel PanelShow;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        #region 页面加载
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitComboBox();
                BindData();
            }
        }
        #endregion

        #region 数据绑定
        private void BindData()
        {
        }
        #endregion

        #region 初始化ComboBox及默认值
        /// <summary>
        /// 填充下拉菜单
        /// </summary>
        protected void InitComboBox()
        {
            try
            {
                ListItem lstItem = null;
                // Role items use the role ID as their value, which the handlers convert with
                // Convert.ToInt32.
                DataView dvRole = BrineRio.Data.DatabaseProvider.GetInstance().GetRoleAll().DefaultView;
                foreach (DataRow dr in dvRole.Table.Rows)
                {
                    lstItem = new ListItem();
                    lstItem.Text = dr["Name"].ToString().Trim();
                    lstItem.Value = dr["ID"].ToString().Trim();
                    this.ddlRoleAdd.Items.Add(lstItem);
                }
                // Page items take their value from the page ID column; this is the value later
                // compared with each stored row's PageID.
                DataView dvPage = BrineRio.Data.DatabaseProvider.GetInstance().GetPageAll().DefaultView;
                foreach (DataRow dr in dvPage.Table.Rows)
                {
                    lstItem = new ListItem();
                    lstItem.Text = dr["Name"].ToString().Trim();//是标题而不是路径
                    lstItem.Value = dr["ID"].ToString().Trim();
                    this.chkPageAdd.Items.Add(lstItem);
                }
               
            }
            catch
            {
                // Any exception propagates, so a failed lookup fails the first request instead of
                // showing partial lists.
                throw;
            }
        }
        #endregion

        #region 页面事件
        /// <summary>
        /// 级联下拉菜单修改事件.
        /// </summary>
        protected void ddlRoleAdd_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Any exception, including a role value that is not a number, is swallowed and leaves
            // the controls in whatever state the handler had reached.
            try
            {

                // When validation fails, the list and panel are hidden and the submit button is
                // disabled, so no save can start without a valid role.
                if (!this.ValidateSubmit())
                {
                    chkPageAdd.Visible = false;
                    btnAddSubmit.Enabled = false;
                    pnlPage.Visible = false;
                    return;
                }
                chkPageAdd.Visible = true;
                btnAddSubmit.Enabled = true;
                pnlPage.Visible = true;
                int RoleID = Convert.ToInt32(ddlRoleAdd.SelectedValue);
                DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetPagePowerSearch(-1, RoleID);
                // Clearing every tick first keeps pages of the previously chosen role from staying
                // ticked. The nested loop then ticks the item whose value equals each row's PageID
                // and stops at the first match.
                foreach (ListItem lst in this.chkPageAdd.Items)
                {
                    lst.Selected = false;
                }
                foreach (DataRow dr in dt.Rows)
                {
                    foreach (ListItem lst in this.chkPageAdd.Items)
                    {
                        if (lst.Value == dr["PageID"].ToString())
                        {
                            lst.Selected = true;
                            break;
                        }
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 提交
        /// </summary>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            if (!this.ValidateSubmit()) return;
           
            int RoleID = Convert.ToInt32(ddlRoleAdd.SelectedValue);
            string pageID = "";
            // Any failure in building, saving or logging is swallowed with no message, and the
            // form keeps its current state.
            try
            {
                // Ticked values are joined with trailing commas and the last comma is then cut
                // off. For example, ticks on 2, 5 and 9 build "2,5,9," and then "2,5,9".
                foreach (ListItem lst in this.chkPageAdd.Items)
                {
                    if (lst.Selected)
                        pageID = pageID + lst.Value.ToString()+",";
                }
                // With nothing ticked, the method returns before saving, so this page cannot clear
                // all pages from a role and the form stays as it was.
                if (pageID == "") return;
                pageID =  pageID.Substring(0, pageID.Length - 1);
                int i = BrineRio.Data.DatabaseProvider.GetInstance().UpdatePagePower(RoleID, pageID);
                // The log entry names only the role, not the pages that were sent.
                RecordAdminLog("Edit", "Role ID={" + RoleID + "}, ");
                // Clearing the role selection and hiding the panel makes the user pick a role
                // again, which reloads the ticks from storage.
                ddlRoleAdd.SelectedIndex =-1;
                chkPageAdd.Visible = false;
                btnAddSubmit.Enabled = false;
                pnlPage.Visible = false;
                BindData();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 总验证
        /// </summary>
        private bool ValidateSubmit()
        {
            bool booReturn = true;
            System.Web.UI.WebControls.CustomValidator control = null;
            // Same validator walk as on the desktop page. Only direct children of PanelShow whose
            // runtime type name is exactly System.Web.UI.WebControls.CustomValidator are run;
            // nested validators and validators of any other type are skipped.
            foreach (System.Web.UI.Control ctrl in this.PanelShow.Controls)
            {
                if (ctrl.GetType().FullName == "System.Web.UI.WebControls.CustomValidator")
                {
                    control = (System.Web.UI.WebControls.CustomValidator)ctrl;
                    control.Validate();
                    booReturn &= control.IsValid;
                }
            }
            return booReturn;
        }
        /// <summary>
        /// 单个下拉菜单验证
        /// </summary>
        protected void ValidateDropDownList(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            // Rejects only the exact value "-1".
            args.IsValid = !(args.Value == "-1");
        }
        /// <summary>
        /// 单个文本框验证
        /// </summary>
        protected void ValidateTextBox(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            args.IsValid = !(args.Value.Length == 0);
        }
        /// <summary>
        /// 全选
        /// </summary>
        protected void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Ticks change only on the server; UpdatePagePower is called only from
            // btnAddSubmit_Click.
            foreach (ListItem lst in this.chkPageAdd.Items)
            {
                lst.Selected = true;
            }
        }
        /// <summary>
        /// 重置
        /// </summary>
        protected void btnSelectNoAll_Click(object sender, EventArgs e)
        {
            foreach (ListItem lst in this.chkPageAdd.Items)
            {
                lst.Selected = false;
            }
        }
        /// <summary>
        /// Reloads the stored ticks for the selected role and discards unsaved changes. It repeats
        /// the role-change handler step for step, so a change to one needs the same change in the
        /// other to keep them matching.
        /// </summary>
        protected void btnReset_Click(object sender, EventArgs e)
        {
            try
            {

                if (!this.ValidateSubmit())
                {
                    chkPageAdd.Visible = false;
                    btnAddSubmit.Enabled = false;
                    pnlPage.Visible = false;
                    return;
                }
                chkPageAdd.Visible = true;
                btnAddSubmit.Enabled = true;
                pnlPage.Visible = true;
                int RoleID = Convert.ToInt32(ddlRoleAdd.SelectedValue);
                DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetPagePowerSearch(-1, RoleID);
                foreach (ListItem lst in this.chkPageAdd.Items)
                {
                    lst.Selected = false;
                }
                foreach (DataRow dr in dt.Rows)
                {
                    foreach (ListItem lst in this.chkPageAdd.Items)
                    {
                        if (lst.Value == dr["PageID"].ToString())
                        {
                            lst.Selected = true;
                            break;
                        }
                    }
                }
            }
            catch
            { }
        }
        #endregion

     
    }
}
