/*
 * Lets an admin replace one order's price. It shows the order number and current price, then saves
 * the new price and remark with the logged-in ID, logs the change and returns to the order view.
 * The number comes from the id request value on the first load and is carried in lblNumber across
 * postbacks.
 */
using System;
using System.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Config;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace BrineRio.Admin
{
    /// <summary>
    /// 修改订单-订单价格
    /// </summary>
    public partial class Order_Order_View_Dailog_New : AdminPage
    {
        private string OrderNumber = "";

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Any exception while loading, such as no row for the number, shows the failure
                // page with a link back to the list.
                try
                {
                    #region 取得订单号
                    OrderNumber = Request["id"];

                    DataView();
                    #endregion
                }
                catch
                {
                    utils.ShowFail(new string[]{Resources.Resource.ReturnList,
						Resources.PageFlow.Order_Order_View_Dailog_ManagePage},
                        Resources.Resource.NoActiveOrder);
                }
            }
            else
            {
                OrderNumber = lblNumber.Text;
            }
        }
        #endregion

        #region DataView
        /// <summary>
        /// 数据视图
        /// </summary>
        private void DataView()
        {
            DataTable dt = null;

            lblNumber.Text = OrderNumber;

            dt = DatabaseProvider.GetInstance().GetOrderByNumber(OrderNumber);
            lblOldPrice.Text = dt.Rows[0]["Price"].ToString();
        }
        #endregion

        #region 按钮
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect(Resources.PageFlow.Order_Order_View_Dailog_ViewPage.Replace("{0}", OrderNumber));
        }
        protected void btnOK_Click(object sender, EventArgs e)
        {
            // Convert.ToDecimal throws on text that is not a number; the log and redirect run
            // after the update whatever flag holds.
            int flag = DatabaseProvider.GetInstance().UpdateOrderPrice(OrderNumber, Convert.ToDecimal(txtNewPrice.Value), txtRemark.Text, LoginID);

            RecordAdminLog("Add", "OrderNumber={" + OrderNumber + "}, NewOrderPrice={" + txtNewPrice.Value + "}");

            Response.Redirect(Resources.PageFlow.Order_Order_View_Dailog_ViewPage.Replace("{0}", OrderNumber));
        }
        #endregion
    }
}
