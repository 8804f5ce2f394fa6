/*
 * Lists product categories and handles add, edit and delete. The list is loaded once and passed
 * through utils.OrderData before binding. Add and edit redirect to the operate page, and edit
 * passes the checked IDs as the id. Delete removes the checked categories and their brand-category
 * links, logs the action, and then removes the rows from the grid's data view instead of querying
 * again.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    /// <summary>
    /// 商品分类管理（列表、添加、编辑、删除）
    /// </summary>
    public class Product_Category_Manage : AdminPage
    {
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected HiddenField CheckedIDS;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            if (!IsPostBack)
            {
                DataTable dt = utils.OrderData(DatabaseProvider.GetInstance().GetCategoryAll(), false, false);
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();
            }
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Product_Category_Operate.aspx");
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The hidden-field value goes into the query string as it is.
            Response.Redirect("Product_Category_Operate.aspx?id=" + CheckedIDS.Value);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            string ids = CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteTabRecordById("Web_Category", ids);
            // The category rows and the brand-category links are removed in two separate calls on
            // the same ID string.
            DatabaseProvider.GetInstance().DeleteBrandCategory(ids, "1");
            RecordAdminLog("Del", "ID={" + ids + "}");
            // The grid is refreshed from its own data view, with no new database query.
            GridViewShow.DeleteDataView(ids);
            GridViewShow.ReBind();
        }
    }
}
