/*
 * Shows the products of one order with each product's current storage, and lets the admin delete,
 * clear or change quantities, or move on to the add-product and order view pages. The order number
 * is read from the OrderNumber request value on the first load and kept in ViewState, so every
 * handler works on the same order across postbacks. Each change writes to the database first and
 * then calls DataView to reload the grid.
 */
using System;
using System.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using BrineRio.Data;
using BrineRio.Common;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace BrineRio.Admin
{
    /// <summary>
    /// 修改订单-订单购物车信息
    /// </summary>
    public partial class Order_Order_Edit_Cart : AdminPage
    {
        /// <summary>
        /// Field values are lost between requests; Page_Load refills this from ViewState on each
        /// one before any click handler runs.
        /// </summary>
        private string OrderNumber = "";

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                #region 得到单号
                // Single quotes are removed and the value trimmed, so " A1'2 " becomes "A12".
                OrderNumber = utils.BrineRioRequest("OrderNumber").Replace("'", "").Trim();

                ViewState["OrderNumber"] = OrderNumber;

                if (OrderNumber == "")
                {
                    utils.JsAlert("没有有效的订单可以操作！", "Order_Order_Manage.aspx");
                }
                #endregion

                DataView();
            }

            OrderNumber = ViewState["OrderNumber"] == null ? "" : (string)ViewState["OrderNumber"];
        }
        #endregion

        #region DataView
        /// <summary>
        /// 数据视图
        /// </summary>
        private void DataView()
        {
            DataTable ods = DatabaseProvider.GetInstance().GetOrderProduct(OrderNumber);
            DataTable dt = null;
            string Ids = "";
            long Storage = 0;

            // The extra Storage column takes its Int64 type from the long local and is filled from
            // the product table below.
            ods.Columns.Add("Storage", Storage.GetType());

            foreach (DataRow drOd in ods.Rows)
            {
                if (Ids != "")
                    Ids += ",";
                Ids += drOd["ProductID"];
            }

            // With no order rows the ID list would be empty, so "-1" is passed instead; for
            // products 12 and 15 the list is "12,15".
            if (Ids.Trim() == "")
                Ids = "-1";

            dt = DatabaseProvider.GetInstance().GetProductByID(Ids);

            if (dt != null && dt.Rows.Count > 0)
            {
                // Storage and TotalPrice are set only when the product query returned rows; each
                // order row takes the storage of the product with the same ID, and TotalPrice is
                // Count times OrderPrice, e.g. 3 × 9.50 = 28.50.
                foreach (DataRow drOd in ods.Rows)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (Convert.ToInt32(dr["ID"]) == Convert.ToInt32(drOd["ProductID"]))
                        {
                            drOd["Storage"] = Convert.ToInt32(dr["Storage"]);

                            break;
                        }
                    }

                    drOd["TotalPrice"] = Convert.ToInt32(drOd["Count"]) * Convert.ToDecimal(drOd["OrderPrice"]);
                }
            }

            // One more than the row count keeps every product on a single page, and is still 1
            // when the order is empty.
            GridViewShow.PageSize = ods.Rows.Count + 1;
            GridViewShow.DataSource = ods.DefaultView;
            GridViewShow.DataBind();
        }
        #endregion

        #region btnAddProduct_Click
        protected void btnAddProduct_Click(object sender, EventArgs e)
        {
            Response.Redirect("Order_Order_Edit_Product.aspx?OrderNumber={0}".Replace("{0}" , OrderNumber));
        }
        #endregion

        #region btnNextPage_Click
        protected void btnNextPage_Click(object sender, EventArgs e)
        {
            Response.Redirect("Order_Order_View.aspx?id={0}".Replace("{0}", OrderNumber));
        }
        #endregion

        #region btnDel_Click
        protected void btnDel_Click(object sender, EventArgs e)
        {
            DatabaseProvider.GetInstance().DeleteCartProduct(OrderNumber, CheckedIDS.Value);

            DataView();
        }
        #endregion

        #region btnClear_Click
        protected void btnClear_Click(object sender, EventArgs e)
        {
            DatabaseProvider.GetInstance().ClearCart(OrderNumber);

            DataView();
        }
        #endregion

        protected void btnUpdateCart_Click(object sender, EventArgs e)
        {
            int ProductID = 0;
            int Storage = 0;

            System.Collections.Generic.List<int> informationOD = new System.Collections.Generic.List<int>();

            // Product ID and storage are read from grid cells 1 and 7, so these indexes follow the
            // grid's column order.
            foreach (GridViewRow gvr in GridViewShow.Rows)
            {
                ProductID = Convert.ToInt32(gvr.Cells[1].Text);
                Storage = Convert.ToInt32(gvr.Cells[7].Text);

                TextBox txtCount = gvr.FindControl("txtCount") as TextBox;

                if (utils.IsInt32(txtCount.Text))
                {
                    // The first row whose count exceeds storage or is not a number alerts and
                    // stops the loop, but rows checked before it are still sent.
                    if (Storage >= Convert.ToInt32(txtCount.Text))
                    {
                        // Pairs are stored flat as ID then count, so product 12 with 3 and product
                        // 15 with 1 give [12, 3, 15, 1].
                        informationOD.Add(ProductID);
                        informationOD.Add(Convert.ToInt32(txtCount.Text));
                    }
                    else
                    {
                        utils.JsAlert("该商品库存不足！");
                        break;
                    }
                }
                else
                {
                    utils.JsAlert("[购买数量]请输入数字！");
                    break;
                }
            }

            // Nothing is written when the first row fails or the grid has no rows.
            if (informationOD.Count > 0)
            {
                int Return = DatabaseProvider.GetInstance().UpdateCartProduct(OrderNumber, informationOD);
            }

            DataView();
        }
    }
}
