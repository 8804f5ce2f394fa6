/*
 * Admin page that lists every advertisement category in one grid and routes the add, edit and
 * delete actions. Page_Load fills the grid through BindData only on the first request. Postbacks
 * skip it, so the grid keeps the rows it already holds. Add and edit send the browser to the
 * category operate page, and edit passes the CheckedIDS value as id. Delete removes the selected
 * categories in the database, writes an admin log entry, then drops the same IDs from the grid's
 * own view instead of reloading from the database.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using BrineRio.Control;

using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Web.UI;


namespace BrineRio.Admin
{
    /// <summary>
    /// 广告分类管理
    /// </summary>
    public partial class Advertisement_AdsCategory_Manage : AdminPage
    {
        #region 页面初始化
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }
        #endregion

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // The whole category table is passed through utils.OrderData, and its DefaultView
            // becomes the grid's source.
            DataView dv = utils.OrderData(DatabaseProvider.GetInstance().GetAdsCateogryAll(), false, false).DefaultView;
            //显示数据
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        #region 搜索
        /// <summary>
        /// 搜索
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Advertisement_AdsCategory_Operate.aspx");
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            Response.Redirect("Advertisement_AdsCategory_Operate.aspx?id=" + CheckedIDS.Value);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string ids = CheckedIDS.Value;

            //删除
            DatabaseProvider.GetInstance().DeleteAdsCategory(ids);
            // The log text wraps the raw ID list in braces, e.g. a CheckedIDS value of 5 is logged
            // as ID={5}.
            RecordAdminLog("Del", "ID={" + ids + "}");

            //动态删除DataView
            this.GridViewShow.DeleteDataView(ids);
            // Runs after the database delete, so the grid only loses rows already removed; ReBind
            // redraws from the trimmed view without calling BindData.
            GridViewShow.ReBind();
        }
        #endregion

        #region 向上按钮
        /// <summary>
        /// 向上按钮
        /// </summary>
        protected void btnUp_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region 向下按钮
        /// <summary>
        /// 向下按钮
        /// </summary>
        protected void btnDown_Click(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
