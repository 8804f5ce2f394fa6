/*
 * Lists the Web_Product rows whose IsChanged flag is 1 in a paged grid and lets an administrator
 * search, delete, reorder and revert them. Every handler that rebinds rebuilds the same column
 * list, the base condition " IsChanged=1" and the ORDER BY OrderID DESC clause, then passes them
 * to BindPageData on GridViewShow. The selected row ids arrive through the CheckedIDS hidden field
 * and the current page through PageIndex. The category dropdown is filled once, on the first load,
 * as an indented tree.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BrineRio.Control;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public partial class Product_ProductScore_Manage : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// IsLogin is called on every request before any binding. Binding happens only on the first
        /// load, so on postbacks the grid and dropdown keep their view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            string condition = string.Empty;
            string fieldName = " ID,Name,Storage,MemberPrice,CategoryId,CategoryName,ReviewCount,BuyCount,CollectCount,HitCount,IsOnSale";
            fieldName += " ,IsVirtual,IsRecommond,IsSpecialOffer,IsNew,IsHot,OrderID,Number,SrcDetail,ChangeScore";
            string orderBy = " ORDER BY OrderID DESC";
            condition = " IsChanged=1";
            // The first load filters only on IsChanged=1; name, number and category filters are
            // added by the search and delete handlers.
            base.BindPageData(fieldName, GridViewShow, condition, orderBy, "Web_Product");

            DataTable dt = DatabaseProvider.GetInstance().GetCategoryAll();
            dt = BrineRio.Common.utils.OrderData(dt, false, false);
            // Passing 0 as categoryid selects an item only if some category id equals 0.
            ChangeDDLShowType(ddlCategoryId, dt, 0);
        
        }
        private void BindDDL(DropDownList ddl, int ddlindex, string ddlText, string ddlValue, bool ddlselectstatus)
        {
            ddl.Items.Insert(ddlindex, ddlText);
            ddl.Items[ddlindex].Value = ddlValue;
            if (ddlselectstatus) ddl.SelectedIndex = ddlindex;
        }
        /// <summary>
        /// Binds name/id and then walks the items by index against dt.Rows, so item i must come
        /// from row i; the table must not be re-sorted between DataBind and the loop.
        /// </summary>
        private void ChangeDDLShowType(DropDownList ddl, DataTable dt, int categoryid) {
            ddl.DataSource = dt;
            ddl.DataTextField = "name";
            ddl.DataValueField = "id";
            ddl.DataBind();          

            for (int i = 0; i < ddl.Items.Count; i++)
            {
                // A level above 1 gets level-1 "┉" marks and any level above 0 then gets a leading
                // "┝". For example, level 3 becomes "┝┉┉Name", level 1 becomes "┝Name" and level 0
                // stays "Name".
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 1)
                {
                    for (int j = 1; j < int.Parse(dt.Rows[i]["level"].ToString()); j++)
                    {
                        ddl.Items[i].Text = "┉" + ddl.Items[i].Text;
                    }
                }
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 0)
                {
                    ddl.Items[i].Text = "┝" + ddl.Items[i].Text;
                }

                // int.Parse throws if a category id value is not numeric.
                if (int.Parse(ddl.Items[i].Value) == categoryid )
                {
                    ddl.SelectedIndex = i;
                }
            }
            // The placeholder is inserted after the loop so it does not shift the row indexes used
            // above. Its empty value is what the search handlers treat as "no category filter".
            ddl.Items.Insert(0, Resources.Resource.PleaseSelect);
            ddl.Items[0].Value = "";
        }
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Product_Product_Operate.aspx?act=score");
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // CheckedIDS is passed into the query string as it stands.
            Response.Redirect("Product_Product_Operate.aspx?act=score&id=" + CheckedIDS.Value);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            // After deleting, the grid is rebound with the current search filters so the visible
            // list stays filtered. Unlike search, the page index is not reset.
            string columnnIDValue = CheckedIDS.Value;
            DatabaseProvider.GetInstance().DeleteProduct(columnnIDValue);
            string name = utils.CheckStr(txtName.Text);
            string number = utils.CheckStr(txtNumber.Text);
            string categoryid = ddlCategoryId.SelectedValue;

            string condition = string.Empty;
            string fieldName = " ID,Name,Storage,MemberPrice,CategoryId,CategoryName,ReviewCount,BuyCount,CollectCount,HitCount,IsOnSale";
            fieldName += " ,IsVirtual,IsRecommond,IsSpecialOffer,IsNew,IsHot,OrderID,Number,SrcDetail,ChangeScore";
            string orderBy = " ORDER BY OrderID DESC";
            condition = " IsChanged=1";
            if (name != "")
                condition += " AND Name LIKE '%" + name + "%'";
            if (number != "")
                condition += " AND Number LIKE '%" + number + "%'";
            int categoryIdValue;
            // The category filter is added only when the value is non-empty and parses as an int,
            // so the placeholder adds nothing.
            if (categoryid != "" && int.TryParse(categoryid, out categoryIdValue))
                condition += " AND CategoryId = " + categoryIdValue;
            base.BindPageData(fieldName, GridViewShow, condition, orderBy, "Web_Product");
        }

        protected void btnUp_Click(object sender, EventArgs e)
        {
            SaveOrderChange("up");
        }

        protected void btnDown_Click(object sender, EventArgs e)
        {
            SaveOrderChange("down");
        }
        private void SaveOrderChange(string direct)
        {
            // The moved id is kept in ViewState so its checkbox can be re-checked after the grid
            // is rebound.
            ViewState["CheckedID"] = CheckedIDS.Value;

            string MoveString = string.Empty;

            try
            {
                // The grid is set to the client's current page before MoveDate works out the swap.
                // MoveString stays empty unless MoveDate fills it.
                GridViewShow.SetViewStatePageIndex(int.Parse(PageIndex.Value));
                GridViewShow.MoveDate(CheckedIDS.Value, direct, ref MoveString);
                GridViewShow.ReBind();
            }
            catch { }
            // The order change computed by the grid is written to Web_Product from MoveString.
            DatabaseProvider.GetInstance().MoveDataByStr(MoveString, "Web_Product");
            GridViewShow.PageIndex = int.Parse(PageIndex.Value);
            // This is the zero-based last page index, e.g. 5 pages gives "4".
            MaxPageIndex.Value = (GridViewShow.PageCount - 1).ToString();

            if (ViewState["CheckedID"] != null)
            {
                // Re-checks the row whose checkbox value equals the stored id, so the selection
                // follows the moved row.
                for (int i = 0; i < GridViewShow.Rows.Count; i++)
                {
                    HtmlInputCheckBox inputCheckBox = (HtmlInputCheckBox)GridViewShow.Rows[i].FindControl("CheckBoxID");
                    if (inputCheckBox.Value == ViewState["CheckedID"].ToString())
                    {
                        inputCheckBox.Checked = true;
                    }
                }
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string name = utils.CheckStr(txtName.Text);
            string number = utils.CheckStr(txtNumber.Text);
            string categoryid = ddlCategoryId.SelectedValue;

            string condition = string.Empty;
            string fieldName = " ID,Name,Storage,MemberPrice,CategoryId,CategoryName,ReviewCount,BuyCount,CollectCount,HitCount,IsOnSale";
            fieldName += " ,IsVirtual,IsRecommond,IsSpecialOffer,IsNew,IsHot,OrderID,Number,SrcDetail,ChangeScore";
            string orderBy = " ORDER BY OrderID DESC";
            condition = " IsChanged=1";
            if (name != "")
                condition += " AND Name LIKE '%" + name + "%'";
            if (number != "")
                condition += " AND Number LIKE '%" + number + "%'";
            int categoryIdValue;
            if (categoryid != "" && int.TryParse(categoryid, out categoryIdValue))
                condition += " AND CategoryId = " + categoryIdValue;
            // A new search starts at the first page, so a filter that returns fewer pages does not
            // leave an out-of-range index.
            GridViewShow.SetViewStatePageIndex(0);
            base.BindPageData(fieldName, GridViewShow, condition, orderBy, "Web_Product");
        }

        protected void btnChangeNormalProduct_Click(object sender, EventArgs e)
        {
            string columnnIDValue = CheckedIDS.Value;

            // Reverting clears both IsChanged and ChangeScore for the selected ids.
            DatabaseProvider.GetInstance().UpdateProductPropertyByID(columnnIDValue, "0", "IsChanged");
            DatabaseProvider.GetInstance().UpdateProductPropertyByID(columnnIDValue, "0", "ChangeScore");

            RecordAdminLog("Edit", "ID={" + columnnIDValue + "}");

            string condition = string.Empty;
            string fieldName = " ID,Name,Storage,MemberPrice,CategoryId,CategoryName,ReviewCount,BuyCount,CollectCount,HitCount,IsOnSale";
            fieldName += " ,IsVirtual,IsRecommond,IsSpecialOffer,IsNew,IsHot,OrderID,Number,SrcDetail,ChangeScore";
            string orderBy = " ORDER BY OrderID DESC";
            condition = " IsChanged=1";
            // The grid is rebound with only the base condition, so reverted rows drop out and any
            // typed search filters are not reapplied.
            base.BindPageData(fieldName, GridViewShow, condition, orderBy, "Web_Product");
        }
    }
}
