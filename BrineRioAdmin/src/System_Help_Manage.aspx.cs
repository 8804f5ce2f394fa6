/*
 * Runs an admin page that lists help entries. After a login check, the first load fills the grid
 * from GetHelp and the category filter from GetHelpCategory, and later postbacks keep that state.
 * The toolbar buttons act on the IDs the client puts in the CheckedIDS hidden field. Add and edit
 * redirect to the operate page, delete removes records and logs the action, and up/down move one
 * record and then reload the current grid page. Search rebinds the grid with a query filtered by
 * the title text and the chosen category.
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

namespace BrineRio.Admin
{
    public class System_Help_Manage : BrineRio.Web.UI.AdminPage
    {
        protected ManageHeader ManageHeader1;
        protected Label lblTitle;
        protected TextBox txtTitle;
        protected Label lblCategoryId;
        protected DropDownList ddlCategoryID;
        protected Button btnSearch;
        protected LinkButton btnAdd;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected LinkButton btnUp;
        protected LinkButton btnDown;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        /// <summary>
        /// Holds the selected record IDs written by the client; the edit, delete and move handlers
        /// all read its value as is.
        /// </summary>
        protected HiddenField CheckedIDS;
        /// <summary>
        /// Current grid page index posted back by the client; SaveOrderChange parses it with
        /// int.Parse, so it must hold an integer.
        /// </summary>
        protected HiddenField PageIndex;
        /// <summary>
        /// Written back after a reorder as PageCount minus one, e.g. 3 pages give 2, the zero-based
        /// index of the last page.
        /// </summary>
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        #region 方法

        protected void Page_Load(object sender, EventArgs e)
        {
            // The login check runs before any binding, on every request including postbacks.
            base.IsLogin();
            // Binds only on the first request; postbacks rely on view state for the grid and
            // dropdown, so a search result is not overwritten here.
            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetHelp().DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
            dv = DatabaseProvider.GetInstance().GetHelpCategory().DefaultView;
            // The category list gets a SelectAll entry with value "0", which btnSearch_Click
            // passes on as the category when no filter is chosen.
            utils.BindSelect(this.ddlCategoryID, dv, Resources.Resource.SelectAll, "0");
        }

        /// <summary>
        /// 添加帮助
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            //页面跳转
            Response.Redirect("System_Help_Operate.aspx");
        }

        /// <summary>
        /// 编辑信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            //页面跳转
            Response.Redirect("System_Help_Operate.aspx?id=" + this.CheckedIDS.Value);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            // CheckedIDS may hold several IDs; the same string goes to the delete query, the log
            // text and the grid's own row removal.
            string ckstr = this.CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteHelp(ckstr);
            base.RecordAdminLog("Del", "ID={" + ckstr + "}");
            // The grid removes the rows from its in-memory view and rebinds instead of calling
            // BindData, so no fresh query runs.
            GridViewShow.DeleteDataView(ckstr);
            GridViewShow.ReBind();
        }

        /// <summary>
        /// 搜索帮助
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Only the title passes through utils.CheckStr; the category comes from the dropdown's
            // Text, which for a DropDownList is its selected value.
            string title =utils.CheckStr(this.txtTitle.Text);
            string category = ddlCategoryID.Text;
            DataView dv = DatabaseProvider.GetInstance().GetHelpSearch(title, category).DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        /// <summary>
        /// 将选中排序向上移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnUp_Click(object sender, EventArgs e)
        {
            SaveOrderChange("up");
        }

        /// <summary>
        /// 将选中排序向下移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDown_Click(object sender, EventArgs e)
        {
            SaveOrderChange("down");
        }

        /// <summary>
        /// 将选中的记录进行排序操作
        /// </summary>
        /// <param name="direct"></param>
        private void SaveOrderChange(string direct)
        {
            // The selected ID is kept in ViewState so its row can be checked again once the grid
            // has been rebound below.
            this.ViewState["CheckedID"] = this.CheckedIDS.Value;
            // Passes the raw CheckedIDS string, the direction ("up" or "down") and the table name
            // Web_Help to MoveData.
            DatabaseProvider.GetInstance().MoveData(this.CheckedIDS.Value, direct, "Web_Help");
            // The page index must be set before BindData so the grid binds the page the user was
            // on; an empty or non-numeric PageIndex makes int.Parse throw.
            GridViewShow.PageIndex = int.Parse(this.PageIndex.Value);
            BindData();
            this.MaxPageIndex.Value = (GridViewShow.PageCount - 1).ToString();
            if (this.ViewState["CheckedID"] != null)
            {
                for (int i = 0; i < GridViewShow.Rows.Count; i++)
                {
                    // Column 1 is compared with the stored ID as text, so only a single-ID
                    // selection can match a row.
                    if (GridViewShow.Rows[i].Cells[1].Text == this.ViewState["CheckedID"].ToString())
                    {
                        HtmlInputCheckBox cbid = (HtmlInputCheckBox)GridViewShow.Rows[i].FindControl("CheckBoxID");
                        cbid.Checked = true;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Typed accessor for the request profile; the cast throws if Context.Profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
    }
}
