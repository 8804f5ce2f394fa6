/*
 * Lists the properties of one product type and passes the add, edit and delete actions on to their
 * pages or to the data layer. The type id is read on every request so that the buttons keep it.
 * The grid is loaded from the database only on the first request.
 */
using System;
using System.Web.UI.WebControls;
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    /// <summary>
    /// 商品类型的属性列表（id 为商品类型编号）
    /// </summary>
    public class Product_Property_Manage : AdminPage
    {
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected HiddenField CheckedIDS;
        public string typeid = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            int t;
            // A missing or non-numeric id leaves t at 0, so typeid becomes "0".
            int.TryParse(Request.QueryString["id"], out t);
            typeid = t.ToString();
            if (!IsPostBack)
            {
                GridViewShow.DataSource = DatabaseProvider.GetInstance().GetPropertyByTypeId(typeid).DefaultView;
                GridViewShow.DataBind();
            }
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Product_Property_Operate.aspx?typeid=" + typeid);
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            Response.Redirect("Product_Property_Operate.aspx?typeid=" + typeid + "&id=" + CheckedIDS.Value);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            string ids = CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteTabRecordById("Web_Property", ids);
            RecordAdminLog("Del", "ID={" + ids + "}");
            // After the delete, the removed rows are taken out of the grid's existing view and the
            // grid is rebound, with no new query.
            GridViewShow.DeleteDataView(ids);
            GridViewShow.ReBind();
        }
    }
}
