/*
 * Lets the logged-in administrator choose which pages appear on their own admin desktop. On the
 * first request InitComboBox fills a checkbox list with the pages returned for LoginID. BindData
 * then ticks the ones already stored for that login, and later postbacks keep both from view
 * state. The select-all and clear buttons change the ticks on the server only. Submitting runs the
 * custom validators in PanelShow and, if they pass, rewrites the stored desktop from the ticked
 * items.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace BrineRio.Admin
{
    public class Tool_AdminDesktop_Operate : BrineRio.Web.UI.AdminPage
    {
        protected ManageHeader PageHead;
        protected Label lblPageAdd;
        protected Button btnSelectAll;
        protected Button btnSelectNoAll;
        protected CheckBoxList chkPageAdd;
        protected Button btnAddSubmit;
        protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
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
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The order matters: BindData can only tick items that InitComboBox has already added.
            // Running either one on a postback would add the items a second time or overwrite the
            // user's ticks.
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
            // Each item is matched against every stored row by comparing the row's PageID text
            // with the item value. For example, with items valued 3 and 7 and one stored row with
            // PageID 7, only item 7 gets ticked. The inner break stops at the first matching row,
            // and items with no matching row keep their current state.
            DataTable dt = Data.DatabaseProvider.GetInstance().GetAdminDesktopByName(LoginID);
            for (int i = 0; i < chkPageAdd.Items.Count; i++)
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                    if (dt.Rows[j]["PageID"].ToString() == chkPageAdd.Items[i].Value)
                    {
                        chkPageAdd.Items[i].Selected = true;
                        break;
                    }
            }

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
               
                // An empty result leaves the checkbox list with no items, so the page then has
                // nothing to tick or save.
                DataView dvPage = BrineRio.Data.DatabaseProvider.GetInstance().GetPageSecondByName(LoginID).DefaultView;
                foreach (DataRow dr in dvPage.Table.Rows)
                {
                    lstItem = new ListItem();                   
                    // The text gets a leading space, while the trimmed PageID becomes the value
                    // that BindData compares and the submit stores.
                    lstItem.Text = " " + dr["PageName"].ToString().Trim();//是标题而不是路径
                    lstItem.Value = dr["PageID"].ToString().Trim();
                    this.chkPageAdd.Items.Add(lstItem);
                }
               
            }
            catch
            {
                // Rethrowing keeps the original stack, so a data failure here surfaces as a page
                // error instead of a partly filled list being shown.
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

            try
            {

                if (!this.ValidateSubmit())
                {
                    chkPageAdd.Visible = false;
                    btnAddSubmit.Enabled = false;
                    return;
                }
                chkPageAdd.Visible = true;
                btnAddSubmit.Enabled = true;
                int PageID = 0;
                DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetPagePowerSearch(-1, PageID);
                // Every tick is cleared before re-ticking so none from an earlier state survive.
                // Any exception in the handler is swallowed, leaving the controls as they were at
                // that point.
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
           
            try
            {
                // Saving replaces the whole set: first every row for this login is deleted, then
                // one row is inserted per ticked item. With nothing ticked, the desktop ends up
                // empty. If an insert throws, the rows written before it remain and a failure
                // alert is shown.
                BrineRio.Data.DatabaseProvider.GetInstance().DeleteAdminDesktop(LoginID);
                // Rows are inserted in list order, and each stored value is the trimmed PageID set
                // in InitComboBox.
                foreach (ListItem lst in this.chkPageAdd.Items)
                {
                    if (lst.Selected)
                    {
                        BrineRio.Data.DatabaseProvider.GetInstance().InsertNewAdminDesktop(LoginID, lst.Value);
                    }
                }
                Common.utils.ShowSuccess(Resources.Resource.GoOnADD, "Tool_AdminDesktop_Operate.aspx");
            }
            catch
            {
                Common.utils.JsAlert(Resources.Resource.MsgErrOperateFail);
            }
        }
        /// <summary>
        /// 总验证
        /// </summary>
        private bool ValidateSubmit()
        {
            // Starting at true and combining with &= runs every validator, so each records its own
            // IsValid even after an earlier one fails. Only direct children of PanelShow whose
            // exact type name is System.Web.UI.WebControls.CustomValidator count; nested or
            // derived validators are skipped. With none found, the result is true.
            bool booReturn = true;
            System.Web.UI.WebControls.CustomValidator control = null;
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
            // Only the exact string "-1" fails; any other value, the empty string included,
            // passes.
            args.IsValid = !(args.Value == "-1");
        }
        /// <summary>
        /// 单个文本框验证
        /// </summary>
        protected void ValidateTextBox(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            // Whitespace counts as content because the value is not trimmed, so a single space
            // passes.
            args.IsValid = !(args.Value.Length == 0);
        }
        /// <summary>
        /// 全选
        /// </summary>
        protected void btnSelectAll_Click(object sender, EventArgs e)
        {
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
        #endregion

    }
}
