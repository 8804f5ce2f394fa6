/*
 * Shows all categories in a grid after sorting them with utils.OrderData. Every request checks the
 * login first, and the grid is bound only on the first request. The delete, insert and update
 * handlers call the picture category methods of the data provider. After saving, the insert and
 * update handlers redirect to Picture_Category_Manage.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace BrineRio.Admin
{
    using BrineRio.Data;
    using BrineRio.Entity;
    using BrineRio.Common;
    using BrineRio.Web.UI;

    /// <summary>
    /// 产品分类管理对话框
    /// </summary>
    public partial class Product_ProductCategory_Manage_Dialog : AdminPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, before any data is bound.
            base.IsLogin();
            if (!IsPostBack)
            {
                BindData();
            }
        }
        private void BindData()
        {
            DataTable dt = DatabaseProvider.GetInstance().GetCategoryAll();
            dt = utils.OrderData(dt, true, true);
            GridViewShow.DataSource = dt.DefaultView;
            GridViewShow.DataBind();
        }

        protected void btnAdd_Click(object sender, System.EventArgs e)
        {
        }

        protected void btnEdit_Click(object sender, System.EventArgs e)
        {

        }

        protected void btnDel_Click(object sender, System.EventArgs e)
        {
            // CheckedIDS holds the ids picked in the grid; the same string goes to the database
            // delete and to the grid's own view, and ReBind then redraws the grid without a new
            // query.
            string delids = CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeletePictureCategory(delids);
            GridViewShow.DeleteDataView(delids);
            GridViewShow.ReBind();
        }

        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            DatabaseProvider.GetInstance().InsertPictureCategory(GetInfo());
            Response.Redirect("Picture_Category_Manage.aspx");
        }

        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {
            // The checked id string selects the row to update.
            DatabaseProvider.GetInstance().UpdatePictureCategory(CheckedIDS.Value, GetInfo());
            Response.Redirect("Picture_Category_Manage.aspx");
        }

        private PictureCategory GetInfo()
        {
            PictureCategory info = new PictureCategory();

            return info;
        }
    }
}
