/*
 * Runs an admin page for search keywords, filterable by keyword, count, type and visibility. After
 * a login check, the first load binds the keyword grid and the type list through BindData, then
 * builds the visibility dropdown in code. Toolbar handlers take the IDs the client stores in
 * CheckedIDS. Edit and add redirect to the operate page, delete removes and logs, and the
 * show/hide buttons set the visibility flag and reload the full list. FormartStatus turns a stored
 * "0"/other flag into the localized hidden/shown text.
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
    public class System_SearchKey_Manage : BrineRio.Web.UI.AdminPage
    {
        protected HtmlHead Head1;
        protected ManageHeader ManageHeader1;
        protected Label lblKeyWord;
        protected TextBox txtKeyWord;
        protected Label lblCount;
        protected TextBox txtCount;
        protected Label lblType;
        protected DropDownList ddlType;
        protected Label lblIsShow;
        protected DropDownList ddlIsShow;
        protected Button btnSearch;
        protected LinkButton btnAdd;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected LinkButton btnVisibleT;
        protected LinkButton btnVisibleF;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        #region 方法

        protected void Page_Load(object sender, EventArgs e)
        {
            // The login check runs on every request, before the first-load binding.
            base.IsLogin();
            if (!IsPostBack)
            {
                BindData();
                // Each Insert at index 0 pushes earlier items down, so the final order is
                // SelectAll ("2"), IsShowNo ("0"), IsShowYes ("1"). The value is set separately
                // because Insert with a string uses the text as the value.
                ddlIsShow.Items.Insert(0, Resources.Resource.IsShowYes);
                ddlIsShow.Items[0].Value = "1";
                ddlIsShow.Items.Insert(0, Resources.Resource.IsShowNo);
                ddlIsShow.Items[0].Value = "0";
                ddlIsShow.Items.Insert(0, Resources.Resource.SelectAll);
                ddlIsShow.Items[0].Value = "2";
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetSearchKey().DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
            dv = DatabaseProvider.GetInstance().GetMenuByCode("SearchType").DefaultView;
            // The type list binds name as text and code as value, and its SelectAll entry carries
            // "2", the same all-value the visibility filter uses.
            utils.BindSelect(this.ddlType, dv, Resources.Resource.SelectAll, "2", "name", "code");
        }

        /// <summary>
        /// 添加次数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            //页面跳转
            Response.Redirect("System_SearchKey_Operate.aspx");
        }

        /// <summary>
        /// 编辑信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            //页面跳转
            Response.Redirect("System_SearchKey_Operate.aspx?id=" + this.CheckedIDS.Value);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            // CheckedIDS may list several IDs; the same string goes to the delete query and the
            // log detail.
            string ckstr = this.CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteSearchKey(ckstr);
            base.RecordAdminLog("Del", "ID={" + ckstr + "}");
            // The grid drops the rows from its in-memory view and rebinds rather than requerying
            // through BindData.
            GridViewShow.DeleteDataView(ckstr);
            GridViewShow.ReBind();
        }
        /// <summary>
        /// 搜索次数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Keyword and count pass through utils.CheckStr while the two dropdown values are sent
            // as they are; "2" in isshow or type stands for the SelectAll entry.
            string keyword =utils.CheckStr(this.txtKeyWord.Text);
            string count =utils.CheckStr(this.txtCount.Text.ToString());
            string isshow = this.ddlIsShow.SelectedValue.ToString();
            string type = this.ddlType.SelectedValue.ToString();
            DataView dv = DatabaseProvider.GetInstance().GetSearchKeySearch(keyword, count, type, isshow).DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }
        /// <summary>
        /// 显示搜索设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnVisibleT_Click(object sender, EventArgs e)
        {
            string ckstr = this.CheckedIDS.Value;
            // Sets the flag to "1" for the selected IDs and logs it; BindData then reloads the
            // unfiltered list, replacing any search result on screen, and rebinds the type list.
            DatabaseProvider.GetInstance().UpdateSeachKeyIsShow(ckstr, "1");
            base.RecordAdminLog("Display", "ID={" + ckstr + "}");
            this.BindData();
        }

        /// <summary>
        /// 隐藏搜索记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnVisibleF_Click(object sender, EventArgs e)
        {
            string ckstr = this.CheckedIDS.Value;
            // Same steps as showing, with flag "0" and the log action Hidden.
            DatabaseProvider.GetInstance().UpdateSeachKeyIsShow(ckstr, "0");
            base.RecordAdminLog("Hidden", "ID={" + ckstr + "}");
            this.BindData();
        }

        /// <summary>
        /// 格式化状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public string FormartStatus(string status)
        {
            string result = string.Empty;
            // Only the exact string "0" maps to IsShowNo; any other value, including null or
            // empty, shows IsShowYes.
            if (status == "0")
            {
                result = Resources.Resource.IsShowNo.ToString();
                return result;
            }
            else
            {
                result = Resources.Resource.IsShowYes.ToString();
                return result;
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
