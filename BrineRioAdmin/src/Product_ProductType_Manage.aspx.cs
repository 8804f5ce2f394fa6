/*
 * Lists product types in a grid and acts on the ID the page's script leaves in the hidden
 * CheckedIDS field. Add, edit, property and fitting buttons redirect to other admin pages with
 * that value in the id query string. Delete removes it through DatabaseProvider, logs it and
 * rebinds the grid. Up and down reorder the row, rebind the same page and tick the moved row
 * again. The grid is bound from the database only on first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Web.UI;
using Resources;
using BrineRio.Control;
using BrineRio.Common;
using BrineRio.Data;

namespace BrineRio.Admin
{
    public partial class Product_ProductType_Manage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // Runs on every request, postbacks included, before any data is bound.
            IsLogin();
            if (!Page.IsPostBack)
            {
                BindData();
               
            }
        }

        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetProductType().DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();

        }


        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Product_ProductType_Operate.aspx");
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // CheckedIDS is appended unchanged, so an empty selection yields "?id=".
            Response.Redirect("Product_ProductType_Operate.aspx?id=" + CheckedIDS.Value);
        }

        protected void btnToProductTypeList_Click(object sender, EventArgs e)
        {
            String type = CheckedIDS.Value;


            Response.Redirect("Product_Property_Manage.aspx?id=" + type);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            String jsid = CheckedIDS.Value;
            // The same jsid string goes to the database delete, the log text and DeleteDataView,
            // so it must name the rows the same way in all three.
            DatabaseProvider.GetInstance().DeleteProductType(jsid);

            RecordAdminLog("Del", "ID={" + jsid + "}");

            // Drops the rows from the grid's current data view and rebinds, rather than reading
            // the table again.
            GridViewShow.DeleteDataView(jsid);
            GridViewShow.ReBind();            
        }

        protected void btnUp_Click(object sender, EventArgs e)
        {
            SaveOrderChange("down");
        }
        protected void btnDown_Click(object sender, EventArgs e)
        {
            SaveOrderChange("up");
        }
        private void SaveOrderChange(string direct)
        {
            // Keeps the moved ID so that, after the rebind below, the row showing it can be ticked
            // again.
            this.ViewState["CheckedID"] = CheckedIDS.Value;
            DatabaseProvider.GetInstance().MoveData(CheckedIDS.Value, direct, "Web_ProductType");
            // Restores the client's page before binding; int.Parse throws FormatException if
            // PageIndex is not numeric.
            GridViewShow.PageIndex = int.Parse(PageIndex.Value);
            BindData();
            // Zero-based last page for the client script; for example, 3 pages gives "2".
            MaxPageIndex.Value = (GridViewShow.PageCount - 1).ToString();
            if (this.ViewState["CheckedID"] != null)
            {
                for (int i = 0; i < GridViewShow.Rows.Count; i++)
                {
                    // Matches the ID against the text of the second cell, so the ID column must
                    // stay at index 1.
                    if (GridViewShow.Rows[i].Cells[1].Text == this.ViewState["CheckedID"].ToString())
                    {
                        HtmlInputCheckBox cb = (HtmlInputCheckBox)GridViewShow.Rows[i].FindControl("CheckBoxID");
                        cb.Checked = true;
                    }
                }
            }
        }

        protected void btnFittingCategory_Click(object sender, EventArgs e)
        {
            String jsid = CheckedIDS.Value;
            Response.Redirect("Product_FittingType_Manage.aspx?id=" + jsid);
        }
}
}
