/*
 * Shows every article category in a single-page grid, ordered by utils.OrderData, and deletes the
 * categories chosen in CheckedIDS. On the first load it reads all categories and binds them. The
 * delete handler logs the ids and rebinds from the database, so the grid reflects the change at
 * once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Entity;
using System.Web.SessionState;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public class Article_ArticleCategory_Manage_Dialog : AdminPage, IRequiresSessionState
    {
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected HtmlForm form1;

        #region Profile、ApplicationInstance
        /// <summary>
        /// 获取调用页面的ProfileCommon实例。
        /// </summary>
        protected new DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }


        /// <summary>
        /// 为当前调用该Web窗体页的HttpApplication类的声明周期对象。
        /// </summary>
        protected new HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        #endregion 

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据。
        /// </summary>
        private void BindData()
        {
            bool isAscend = true;
            // Both OrderData flags take the same value from isAscend, and the ordered table's
            // DefaultView is bound.
            DataView dvSource = utils.OrderData(DatabaseProvider.GetInstance().GetArticleCategoryAll(-1), isAscend, isAscend).DefaultView;
            GridViewShow.DataSource = dvSource;
            // Makes the page size larger than the row count so that every row fits on one page.
            // For example, 12 rows give a PageSize of 13, and an empty table still gives 1, which
            // avoids a page size of zero.
            GridViewShow.PageSize = dvSource.Table.Rows.Count + 1;
            GridViewShow.DataBind();
        }

        //删除且重绑定datagrid
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string id = CheckedIDS.Value;
            // Passes the raw CheckedIDS string, then logs it and rebinds, so deleted rows vanish
            // from the grid.
            DatabaseProvider.GetInstance().DeleteArticleCategory(id);
            RecordAdminLog("Del", "ID={" + id + "}");
            BindData();
        }
    }
}
