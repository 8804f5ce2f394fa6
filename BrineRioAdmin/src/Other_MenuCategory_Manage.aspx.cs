/*
 * Admin page for listing, searching, adding, editing and deleting menu categories. The grid is
 * filled from DatabaseProvider on first load and again after each insert, update or delete; a
 * search binds it to a filtered result instead. One panel serves both add and edit: btnAdd_Click
 * and btnEdit_Click open it and show only the matching submit button, and both submit handlers
 * read the form through GetSource. The hidden field CheckedIDS holds the selected row ID(s) that
 * edit, delete and edit-submit act on.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Resources;

using BrineRio.Common;
using BrineRio.Web.UI;
using BrineRio.Entity;
using BrineRio.Data;


namespace BrineRio.Admin
{
    public partial class Other_MenuCategory_Manage : BrineRio.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on the first request; the delete, add-submit and edit-submit handlers
            // rebind after they change data.
            if (!IsPostBack)
            {
                BindData();
            }
        }

        #region 绑定数据列表 BindData()
        /// <summary>
        /// 绑定数据列表
        /// </summary>
        private void BindData()
        {
            // Loads the unfiltered list of all categories, so refreshing after a change drops any
            // earlier search filter.
            DataView dv = DatabaseProvider.GetInstance().GetMenuCategoryAll().DefaultView;
            this.GridViewShow.DataSource = dv;
            this.GridViewShow.DataBind();
        }
        #endregion

        #region 格式化删除状态 FormatDelState(string strFlag)
        /// <summary>
        /// 格式化删除状态
        /// </summary>
        /// <param name="strFlag">状态值</param>
        /// <returns>"0":不可删文字,"1":可删文字,其他:空</returns>
        public string FormatDelState(string strFlag)
        {
            // Maps the stored deletable flag to localized text: "0" gives CanNotDel, "1" gives
            // CanDel, and anything else, including null, gives an empty string.
            if (strFlag == "0")
                return Resources.Resource.CanNotDel;
            if (strFlag == "1")
                return Resources.Resource.CanDel;
            return "";
        }
        #endregion

        #region 执行查询 btnSearch_Click(object sender, EventArgs e)
        /// <summary>
        /// 执行查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Convert.ToInt32 runs outside the try, so a non-numeric dropdown value throws out of
            // the handler.
            int iIsDel = Convert.ToInt32(ddlIsDel.SelectedValue);
            string sCategoryName = txtCategoryName.Text.Trim();
            try
            {
                // Hides the add/edit panel so a search closes any open form. If the query fails,
                // the error is swallowed and the grid keeps its previous content.
                this.PanelShow.Visible = false;
                // Passes -1 in the first argument, the slot btnEdit_Click fills with a single ID,
                // together with the trimmed name and the IsDel choice.
                this.GridViewShow.DataSource = DatabaseProvider.GetInstance().GetMenuCategorySearch(-1, sCategoryName, iIsDel).DefaultView;
                this.GridViewShow.DataBind();
            }
            catch { }
        }
        #endregion

        #region 执行添加 btnAdd_Click(object sender, EventArgs e)
        /// <summary>
        /// 执行添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Switches the shared panel to add mode and clears values left over from an earlier
            // edit; the dropdown resets to its first item.
            this.PanelShow.Visible = true;
            this.btnAddSubmit.Visible = true;
            this.btnEditSubmit.Visible = false;

            this.txtNameAdd.Text = "";
            this.ddlIsDelAdd.SelectedIndex = 0;

            this.txtCodeAdd.Text = "";
            this.txtDescAdd.Text = "";
        }
        #endregion

        #region 执行编辑 btnEdit_Click(object sender, EventArgs e)
        /// <summary>
        /// 执行编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {

            // The panel and buttons switch before the lookup. If CheckedIDS is not a single
            // integer or no row comes back, the exception is swallowed and the panel opens with
            // whatever values its fields already held.
            this.PanelShow.Visible = true;
            this.btnAddSubmit.Visible = false;
            this.btnEditSubmit.Visible = true;
            try
            {
                DataTable dt = DatabaseProvider.GetInstance().GetMenuCategorySearch(Convert.ToInt32(CheckedIDS.Value), "", -1);
                this.txtCodeAdd.Text = dt.Rows[0]["Code"].ToString();
                this.txtNameAdd.Text = dt.Rows[0]["Name"].ToString();
                this.txtDescAdd.Text = dt.Rows[0]["Remark"].ToString();
                // Setting SelectedValue to a value that ddlIsDelAdd lacks throws after the other
                // three fields are filled; the empty catch absorbs it.
                this.ddlIsDelAdd.SelectedValue = dt.Rows[0]["IsDel"].ToString();
              
            }
            catch { }
        }
        #endregion

        #region 执行删除 btnDel_Click(object sender, EventArgs e)
        /// <summary>
        /// 执行删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                this.PanelShow.Visible = false;
                // The raw hidden-field string goes to DeleteMenuCategory and into the admin log
                // unchanged. The log entry is written only if the delete and the rebind both
                // succeed.
                string ids = this.CheckedIDS.Value;
                DatabaseProvider.GetInstance().DeleteMenuCategory(ids);
                BindData();

                base.RecordAdminLog("Del", "ID={" + ids + "}");
            }
            catch { }
        }
        #endregion

        #region 执行添加 btnAddSubmit_Click(object sender, EventArgs e)
        /// <summary>
        /// 执行添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // If the insert throws, the panel stays open, the grid is not refreshed and
                // nothing is logged.
                MenuCategory modal = GetSource();
                DatabaseProvider.GetInstance().InsertMenuCategory(modal);
                this.PanelShow.Visible = false;
                BindData();


                base.RecordAdminLog("Add", "MenuCategoryCode={" + modal.Code + "}");
            }
            catch { }
        }
        #endregion

        #region 执行编辑 btnEditSubmit_Click(object sender, EventArgs e)
        /// <summary>
        /// 执行编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {
            // There is no try/catch here, so a failure in GetSource or in the update propagates to
            // the page.
            string ids = this.CheckedIDS.Value;
            MenuCategory modal = GetSource();
            // CheckedIDS is passed on as a string, whereas btnEdit_Click converted it to an int to
            // load the row.
            DatabaseProvider.GetInstance().UpdateMenuCategory(ids, modal);
            this.PanelShow.Visible = false;
            BindData();
            base.RecordAdminLog("Edit", "MenuCategoryCode={" + modal.Code + "}");
        }
        #endregion

        #region  GetSource()

        private MenuCategory GetSource()
        {
            // Builds the entity from the shared add/edit form. Name is trimmed, but Code and
            // Remark are taken as typed. IsDel is parsed from the dropdown and throws if it is not
            // an integer.
            MenuCategory modal = new MenuCategory();
            modal.Name = txtNameAdd.Text.Trim();
            modal.Code = txtCodeAdd.Text;
            modal.Remark = txtDescAdd.Text;
            modal.IsDel = Convert.ToInt32(ddlIsDelAdd.SelectedValue);
            return modal;
        }
        #endregion
    }
}
