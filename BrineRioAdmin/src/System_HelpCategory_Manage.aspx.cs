/*
 * Admin list page for help categories. After the login check, a first visit binds every category
 * into the grid, and the search button rebinds it with a filtered set. The toolbar buttons act on
 * the IDs the client writes into the CheckedIDS hidden field. Add and edit hand off to the operate
 * page, and delete removes rows from the database and from the grid's view. The move buttons
 * reorder rows through MoveData, then rebind on the page the client reported and tick the moved
 * row again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public class System_HelpCategory_Manage : BrineRio.Web.UI.AdminPage
    {
        protected ManageHeader ManageHeader1;
        protected Label lblName;
        protected TextBox txtName;
        protected Button btnSearch;
        protected LinkButton btnAdd;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected LinkButton btnUp;
        protected LinkButton btnDown;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any binding or button handler.
            base.IsLogin();
            if (!Page.IsPostBack)
            {
                // Binding only on the first request lets postback handlers decide what the grid
                // shows; otherwise a search result would be replaced by the full list.
                BindData();
            }
        }
        #region 绑定数据
        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetHelpCategory().DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }
        #endregion

        //搜索
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            //取得关键字
            string Search = Common.utils.CheckStr(txtName.Text);

            DataView dv = DatabaseProvider.GetInstance().GetHelpCategorySearch(Search).DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        #region button按钮事件
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("System_HelpCategory_Operate.aspx");
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // CheckedIDS is passed through unchanged, so the operate page receives whatever
            // selection the client stored.
            Response.Redirect("System_HelpCategory_Operate.aspx?id=" + CheckedIDS.Value);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            string ids = CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteHelpCategory(ids);
            //记录删除管理员日志
            base.RecordAdminLog("Del", "ID={" + ids + "}");
            // After the database delete and the log entry, the same IDs are removed from the
            // grid's bound view and the grid is rebound.
            this.GridViewShow.DeleteDataView(ids);
            this.GridViewShow.ReBind();
        }
        #endregion
        //上移
        protected void btnUp_Click(object sender, EventArgs e)
        {
            SaveOrderChange("down");
        }
        //下移
        protected void btnDown_Click(object sender, EventArgs e)
        {
            SaveOrderChange("up");
        }
        //移动排序
        private void SaveOrderChange(string direct)
        {
            this.ViewState["CheckedID"] = CheckedIDS.Value;
            //所选的
            DatabaseProvider.GetInstance().MoveData(CheckedIDS.Value, direct, "Web_HelpCategory");
            // Set before BindData so the rebound grid stays on the page the user was viewing;
            // int.Parse throws if the hidden field is empty or not a number.
            GridViewShow.PageIndex = int.Parse(PageIndex.Value);
            //重新绑定数据
            BindData();
            // Read after binding because PageCount comes from the new data; with 3 pages the
            // client receives "2", the last zero-based index.
            MaxPageIndex.Value = (GridViewShow.PageCount-1).ToString();
            if (this.ViewState["CheckedID"] != null)
            {
                for (int i = 0; i < GridViewShow.Rows.Count; i++)
                {
                    // Exact text match against the second cell, so a row is ticked again only when
                    // that cell equals the whole stored CheckedIDS value.
                    if (GridViewShow.Rows[i].Cells[1].Text == this.ViewState["CheckedID"].ToString())
                    {
                        //绑定移动前的ID,实现反白
                        System.Web.UI.HtmlControls.HtmlInputCheckBox newCk = (System.Web.UI.HtmlControls.HtmlInputCheckBox)GridViewShow.Rows[i].FindControl("CheckBoxID");
                        newCk.Checked = true;
                    }
                }
            }
        }
    }
}
