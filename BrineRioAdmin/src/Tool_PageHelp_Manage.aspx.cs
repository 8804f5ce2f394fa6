/*
 * Lists every page in a grid and lets an administrator search the pages or edit a page's help
 * text. Choosing a first-level category refills the second-level dropdown, and the search reads
 * both dropdowns plus the name and path boxes. The edit link loads the help row for the ID held in
 * CheckedIDS into an editor panel and keeps that row's ID in the PageHelpID hidden field.
 * Submitting writes the editor text back, repeats the search and logs the change.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace BrineRio.Admin
{
    public class Tool_PageHelp_Manage : BrineRio.Web.UI.AdminPage
    {
        protected ManageHeader PageHead;
        protected Label lblFirstID;
        protected DropDownList ddlFirstID;
        protected Label lblSecondID;
        protected DropDownList ddlSecondID;
        protected Label lblName;
        protected TextBox txtName;
        protected Label lblFilePath;
        protected TextBox txtFilePath;
        protected Button btnSearch;
        protected LinkButton btnEdit;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected Label lblPageName;
        protected Label lblPageNameAdd;
        protected BrineRio.Control.HelpCtrl HelpCtrl3;
        protected Label lblHelp;
        protected BrineRio.Control.FCKeditor txtHelpAdd;
        protected Button btnEditSubmit;
        protected Label Blank01;
        protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected Panel PanelShow;
        protected HiddenField PageHelpID;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected UserControl PageBottom;
        protected BrineRio.Control.ActiveControl ActiveControl;
        protected System.Web.UI.HtmlControls.HtmlForm frmMain;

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
            // The dropdowns and grid are filled only on the first request; later postbacks rely on
            // view state.
            if (!IsPostBack)
            {
                InitPageName();
                BindData();
            }
        }
        #endregion

        #region 数据绑定
        private void BindData()
        {
            DataView dv = Data.DatabaseProvider.GetInstance().GetPageAll().DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }
        #endregion

        #region 初始化
        /// <summary>
        /// 初始化菜单内容
        /// </summary>
        private void InitPageName()
        {
            // The "all" entry gets the value "-1", which btnSearch passes on as the first-level
            // filter when nothing specific is chosen.
            Common.ControlOperate.InitDropDownList(ddlFirstID, Resources.Resource.DropdownList_ALL, "-1");

            // Copy gives the loop its own table, so the rows it reads are separate from the table
            // the provider returned.
            DataTable dtFirst = Data.DatabaseProvider.GetInstance().GetPageFirst().Copy();
            ListItem lstItem = null;
            foreach (DataRow dr in dtFirst.Rows)
            {
                lstItem = new ListItem();
                lstItem.Text = dr["Name"].ToString().Trim();
                lstItem.Value = dr["FirstID"].ToString().Trim();
                this.ddlFirstID.Items.Add(lstItem);
            }
        }
        /// <summary>
        /// 小类的初始化
        /// </summary>
        protected void ddlFirstID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The second list is rebuilt on every change so entries from the previously chosen
            // category never remain. Choosing "all" leaves only the "-1" entry.
            Common.ControlOperate.InitDropDownList(ddlSecondID, Resources.Resource.DropdownList_ALL, "-1");

            if (ddlFirstID.SelectedValue == "-1") return;

            DataTable dt = Data.DatabaseProvider.GetInstance().GetPageSecond(ddlFirstID.SelectedValue);
            ListItem lstItem = null;
            foreach (DataRow dr in dt.Rows)
            {
                lstItem = new ListItem();
                lstItem.Text = dr["Name"].ToString().Trim();
                lstItem.Value = dr["SecondID"].ToString().Trim();
                this.ddlSecondID.Items.Add(lstItem);
            }
        }
        #endregion

        #region 页面事件
        /// <summary>
        /// 查找
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Both dropdown values go through Convert.ToInt32, so an "all" choice arrives as -1.
            int FirstID = Convert.ToInt32(ddlFirstID.SelectedValue);
            int SecondID = Convert.ToInt32(ddlSecondID.SelectedValue);
            string PageName = txtName.Text.Trim();
            string PageUrl = txtFilePath.Text.Trim();
            DataView dv = BrineRio.Data.DatabaseProvider.GetInstance().GetPageSearch(-1, FirstID, SecondID, -1, PageName,PageUrl).DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
            // Hiding the panel closes any help editor left open from an earlier edit.
            PanelShow.Visible = false;
        }

        /// <summary>
        /// 取值
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            PanelShow.Visible = true;
            // The panel is shown even when no help row is found; in that case the editor keeps
            // whatever it held before.
            DataTable dt = Data.DatabaseProvider.GetInstance().GetPageHelpSearch(Convert.ToInt64(CheckedIDS.Value));
            if (dt.Rows.Count > 0)
            {
                lblPageNameAdd.Text = dt.Rows[0]["Name"].ToString().Trim();
                txtHelpAdd.Text = dt.Rows[0]["Content"].ToString().Trim();
                PageHelpID.Value = dt.Rows[0]["ID"].ToString().Trim();
                ActiveControl.ControlID = btnEditSubmit.ID;
            }

            // Rebinding uses the full page list, so any search results in the grid are replaced by
            // all pages.
            BindData();
        }
        /// <summary>
        /// 更新
        /// </summary>
        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {
            // PageHelpID comes from the hidden field filled by btnEdit_Click, while the page ID is
            // re-read from CheckedIDS. Both must therefore still hold the values of the row being
            // edited.
            int PageHelpID = Convert.ToInt32(this.PageHelpID.Value);
            string PageID = this.CheckedIDS.Value;
            Data.DatabaseProvider.GetInstance().UpdatePageHelp(PageHelpID, PageID, "", txtHelpAdd.Text.Trim());
            // Re-running the search refreshes the grid with the current filters and hides the
            // editor panel. The log entry is written only if the update did not throw.
            btnSearch_Click(btnSearch, null);
            RecordAdminLog("Edit", "PageID={" + PageID + "}");
        }
        #endregion

    }
}
