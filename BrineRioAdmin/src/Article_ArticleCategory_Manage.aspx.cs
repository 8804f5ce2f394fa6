/*
 * Lists every article category in one grid and sends add, edit and delete actions on to other
 * pages or to the database. On the first request BindData fetches the categories, orders them with
 * utils.OrderData and binds them to the grid. Edit and delete both read the selected ids from the
 * hidden CheckedIDS field posted with the form. Delete runs only when that value is a
 * comma-separated list of integers, then writes an admin log entry and rebinds.
 */
#region Using directives

using System;
using System.Data;
using System.Resources;
using System.Security.Permissions;
using System.Web;
using System.Web.Management;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using BrineRio;
using BrineRio.Web.UI;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;
#endregion

namespace BrineRio.Admin
{
    public class Article_ArticleCategory_Manage : AdminPage, IRequiresSessionState
    {
        #region 页面控件

        protected ManageHeader ManageHeader1;
        protected System.Web.UI.WebControls.LinkButton btnAdd;
        protected System.Web.UI.WebControls.LinkButton btnEdit;
        protected System.Web.UI.WebControls.LinkButton btnDel;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        #endregion

        #region Page_Load 页面加载

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Data is bound only on the first request; later postbacks rely on the grid's own
            // state, and the delete handler rebinds by itself.
            if (!this.IsPostBack)
            {
                //绑定数据
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // The same flag is passed for both ordering arguments of utils.OrderData.
            bool order=true;//排序

            DataTable db = utils.OrderData(DatabaseProvider.GetInstance().GetArticleCategoryAll(-1),order,order);
            this.GridViewShow.DataSource = db.DefaultView;
            // The page size is one more than the row count, so every row fits on a single grid
            // page; with 0 rows the page size is 1.
            this.GridViewShow.PageSize = db.Rows.Count + 1;

            this.GridViewShow.DataBind();
        }

        #endregion

        #region btnAdd_Click 增加

        /// <summary>
        /// 增加类别按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect(Resources.PageFlow.Article_ArticleCategory_Manage_AddPage);
        }
        #endregion

        #region btnEdit_Click 修改

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The {0} placeholder in the edit page address is replaced with whatever CheckedIDS
            // holds at postback.
            Response.Redirect(Resources.PageFlow.Article_ArticleCategory_Manage_EditPage.Replace("{0}",CheckedIDS.Value));
        }

        #endregion


        #region btnDel_Click 删除

        /// <summary>
        /// 删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string ids = CheckedIDS.Value;
            if (IsIdList(ids))
            {
                //删
                DatabaseProvider.GetInstance().DeleteArticleCategory(ids);
                // The log detail wraps the id list in braces, e.g. ids "3,7" give "ID={3,7}".
                RecordAdminLog("Del", "ID={" + ids + "}");
            }
            //绑定
            BindData();
        }

        /// <summary>
        /// Returns false for null or empty input, and false as soon as any comma-separated part,
        /// after trimming, fails utils.IsInt32; e.g. "3, 7" passes while "3,a" fails.
        /// </summary>
        private static bool IsIdList(string ids)
        {
            if (string.IsNullOrEmpty(ids)) return false;
            foreach (string id in ids.Split(','))
            {
                if (!utils.IsInt32(id.Trim())) return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Typed access to the request's profile, cast to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        /// <summary>
        /// Exposes the HttpApplication handling the current request.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
    }
}
