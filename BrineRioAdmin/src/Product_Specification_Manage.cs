/**
* Product_Specification_Manage.cs
* 
* 功 能： 管理商品规格属性
* 类 名：Product_Specification_Manage
* 
* 
**/
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;


namespace BrineRio.Admin
{
    /// <summary>
    /// Lists all product specifications in a grid and acts on the one whose ID the client puts in
    /// CheckedIDS: add, edit, delete, reorder, or open its fitting types.
    /// </summary>
    public class Product_Specification_Manage : AdminPage
    {
        protected HtmlHead Head1;
        protected ManageHeader ManageHeader1;
        protected LinkButton btnAdd;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected LinkButton btnUp;
        protected LinkButton btnDown;
        protected LinkButton btnToProductTypeList;
        protected LinkButton btnFittingCategory;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        /// <summary>
        /// ID of the row selected on the client; every button handler reads it.
        /// </summary>
        protected HiddenField CheckedIDS;
        /// <summary>
        /// Grid page index posted from the client; SaveOrderChange parses it with int.Parse, which
        /// throws on an empty value.
        /// </summary>
        protected HiddenField PageIndex;
        /// <summary>
        /// Set to the last page index after a reorder, that is PageCount minus 1.
        /// </summary>
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected UserControl PageBottom1;
        protected HtmlForm form1;


        #region ---页面加载---
        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            if (!IsPostBack)
            {
                BindData();
            }
        }
        #endregion


        #region ---绑定数据---
        /// <summary>
        /// Binds the complete specification list; paging happens in the grid, whose PageIndex
        /// SaveOrderChange sets before calling this.
        /// </summary>
        private void BindData()
        {            
            DataView dv =DatabaseProvider.GetInstance().GetSpecification().DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();                 
           
        }
        #endregion

        #region ---按钮---

        //增加
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Product_Specification_Add.aspx");
        }

        //编辑
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            Response.Redirect("Product_Specification_Add.aspx?id=" + CheckedIDS.Value);
        }

        //商品类别属性
        protected void btnToProductTypeList_Click(object sender, EventArgs e)
        {
            // Goes to the same edit page as btnEdit_Click with the selected ID.
            string id = CheckedIDS.Value;
            Response.Redirect("Product_Specification_Add.aspx?id=" + id);
        }

        //删除
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string id = CheckedIDS.Value;
            // The specification and its values are deleted by the same ID; the grid is then
            // updated through its own DeleteDataView and ReBind rather than by calling BindData.
            DatabaseProvider.GetInstance().DeleteSpecification(id);
            DatabaseProvider.GetInstance().DeleteSpecValue(id);
            RecordAdminLog("Del", "ID={" + id + "}");//记录日志
            GridViewShow.DeleteDataView(id);
            GridViewShow.ReBind();
        }

        #region ---向上/向下--

        /// <summary>
        /// 向上移
        /// </summary>
        protected void btnUp_Click(object sender, EventArgs e)
        {
            SaveOrderChange("down");
        }

        /// <summary>
        /// 向下移
        /// </summary>
        protected void btnDown_Click(object sender, EventArgs e)
        {
            SaveOrderChange("up");
        }

        /// <summary>
        /// 保存排序更改
        /// </summary>
        private void SaveOrderChange(string direct)
        {
            // Kept in ViewState so the moved row can be found after rebinding; MoveData shifts its
            // order within the Web_Specification table.
            ViewState["CheckedID"] = CheckedIDS.Value;
            DatabaseProvider.GetInstance().MoveData(CheckedIDS.Value, direct, "Web_Specification");

            GridViewShow.PageIndex = int.Parse(PageIndex.Value);
            BindData();
            // Example: 23 rows at a page size of 10 give PageCount 3, so MaxPageIndex becomes "2".
            MaxPageIndex.Value = (GridViewShow.PageCount - 1).ToString();

            if (ViewState["CheckedID"] != null)
            {
                for (int i = 0; i < GridViewShow.Rows.Count; i++)
                {
                    // Column 1 is expected to hold the ID; if the move pushed the row onto another
                    // page, no checkbox is checked.
                    if (GridViewShow.Rows[i].Cells[1].Text == ViewState["CheckedID"].ToString())
                    {
                        HtmlInputCheckBox checkbox = (HtmlInputCheckBox)GridViewShow.Rows[i].FindControl("CheckBoxID");
                        checkbox.Checked = true;
                    }
                }
            }
        }
        #endregion
        #endregion

        protected void btnFittingCategory_Click(object sender, EventArgs e)
        {
            // Opens the fitting-type manager for the selected specification.
            string id = CheckedIDS.Value;
            Response.Redirect("Product_FittingType_Manage.aspx?id=" + id);
        }
    }
}
