/*
 * Adds products to an existing order. The order number is read from the query string on the first
 * load, kept in ViewState, and restored on every request, so postback handlers can use it. The
 * category dropdown is filled once. The search button binds matching products to the grid. Adding
 * to cart inserts the checked product ids into the order and then recalculates the order price.
 * The view-cart and finish buttons redirect to PageFlow URL templates with the order number
 * substituted for {0}.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Common;
using BrineRio.Data;
using Resources;
using BrineRio.Control;
using BrineRio.Web.UI;
using BrineRio.Entity;
//
namespace BrineRio.Admin
{
	/// <summary>
	/// Order_Order_Edit_Product算侧
	/// </summary>
	public partial class Order_Order_Edit_Product : AdminPage
	{
        /// <summary>
        /// Refilled from ViewState on every request, because a page field does not survive between
        /// requests.
        /// </summary>
        private string OrderNumber = "";
        /// <summary>
        /// Page_Load事件
        /// </summary>
		protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                // Single quotes are stripped and the value trimmed before it is stored.
                OrderNumber = utils.BrineRioRequest("OrderNumber").Replace("'", "").Trim();
                this.ViewState["OrderNumber"] = OrderNumber;
                if ("" == OrderNumber)
                {
                    // Execution continues after this alert, so the category list is still filled.
                    utils.JsAlert(Resources.Resource.NoActiveOrder, Resources.PageFlow.Order_Order_ManagePage);
                }
                InitProductCategory();
            }
            // Runs on every request, including the first, so handlers always see the saved number
            // or an empty string.
            OrderNumber = (this.ViewState["OrderNumber"] == null ? "" : (string)this.ViewState["OrderNumber"]);
        }

        /// <summary>
        /// InitProductCategory
        /// </summary>
        private void InitProductCategory()
        {
            
            try
            {
                DataTable dtCategory = null;
                ListItem li = new ListItem();

                //商品分类
                this.ddlCategory.Items.Clear();
                li.Text = Resource.DropdownList_ALL;
                // The "all" item has a single-space value; DataView trims SelectedValue, so the
                // search receives an empty category.
                li.Value = " ";
                this.ddlCategory.Items.Add(li);
                dtCategory = DatabaseProvider.GetInstance().GetCategoryAll();
                dtCategory = utils.OrderData(dtCategory, true, true);
                dtCategory = utils.ResetDataName(dtCategory);
                foreach (DataRow row in dtCategory.Rows)
                {
                    li = new ListItem();
                    li.Text = row["Name"].ToString();
                    li.Value = row["ID"].ToString();
                    this.ddlCategory.Items.Add(li);
                }

            }
            catch
            {
            }
        }
        /// <summary>
        /// DataView
        /// </summary>
        private void DataView()
        {
            try
            {
                // The empty strings fill filter slots this page does not use.
                DataTable dtTable = DatabaseProvider.GetInstance().GetTrueProductSearch(this.txtName.Text.Trim(), this.txtNumber.Text.Trim(), this.ddlCategory.SelectedValue.Trim(), this.txtPriceMin.Text, this.txtPriceMax.Text,this.ddlIsOnSale.SelectedValue.Trim(), "", "", "", this.ddlIsRecommond.SelectedValue.Trim(),"","");

                // Rows.Count + 1 keeps every result on one page and keeps PageSize above zero when
                // nothing matches.
                this.GridViewShow.PageSize = dtTable.Rows.Count + 1;
               this.GridViewShow.DataSource = dtTable.DefaultView;
               this.GridViewShow.DataBind();
  
            }
            catch (Exception err)
            {utils.ShowErrorPage(err);}
        }
        /// <summary>
        /// btnSearch_Click事件
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataView();
        }
        /// <summary>
        /// btnViewCart_Click事件
        /// </summary>
        protected void btnViewCart_Click(object sender, EventArgs e)
        {
            // {0} in the PageFlow template is replaced with the current order number.
            Response.Redirect(Resources.PageFlow.Order_Order_Edit_Product_ViewCartPage.Replace("{0}", OrderNumber));
            
        }
        /// <summary>
        /// btnFinishAdd_Click事件
        /// </summary>
        protected void btnFinishAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect(Resources.PageFlow.Order_Order_Manage_EditPage.Replace("{0}",OrderNumber));
        }
        /// <summary>
        /// btnAddToCart_Click事件
        /// </summary>
        protected void btnAddToCart_Click(object sender, EventArgs e)
        {
            // CheckedIDS holds the selected product ids as one string, passed unchanged to the
            // insert.
            string ProductIDS = this.CheckedIDS.Value;
            int RE = DatabaseProvider.GetInstance().InsertOrderProduct(OrderNumber, ProductIDS);
            // The order price is recalculated only when the insert reports at least one affected
            // row; otherwise the products are reported as already present.
            if (RE > 0)
            {
                RE = DatabaseProvider.GetInstance().UpdateOrderPrice(OrderNumber, null);
                utils.JsAlert(Resources.Resource.SelectedGoodsAddToCartSuccess);
            }
            else
            {
                utils.JsAlert(Resources.Resource.SelectedGoodsIsExits);
            }
        }

        #region 页面对象

        /// <summary>
        /// 包装控制器＋全局对象
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
 

        #endregion

	}
}
