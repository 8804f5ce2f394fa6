/*
 * Final step of the order edit flow. It reads the order and cart from the cookies
 * "Order_Order_Add" and "Order_Order_AddCart" on every request. On first load it shows the product
 * subtotal from MemberPrice, the stored invoice, package and card amounts, and a freshly computed
 * delivery fee. Next saves the amounts back into the cookie, writes the cart lines and the order,
 * and returns to the manage page through RetrunManage; Prev saves the amounts and goes back a
 * step.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;

namespace BrineRio.Admin
{
    public partial class Order_Order_Edit_Finish : global::BrineRio.Web.UI.AdminPage
    {
        #region 参数声明

        /// <summary>
        /// Target of RetrunManage after a save or after a cookie failure.
        /// </summary>
        private string strManagePage = "Order_Order_Manage.aspx";

        private string strPrevPage = "Order_Order_Add_Others.aspx";

        private BrineRio.Entity.Order src = null;

        private List<BrineRio.Entity.Cart> ctl = null;
        #endregion

        #region 页面载入函数

        protected void Page_Load(object sender, EventArgs e)
        {
            GetCache();

            if (!IsPostBack)
            {
                DataView();
            }
        }
        #endregion

        private void DataView()
        {
            decimal Price = Convert.ToDecimal(0);

            int ProductCount = 0;

            // Here src is the cart line, hiding the order field.
            foreach (BrineRio.Entity.Cart src in ctl)
            {
                // Example: 2 items at MemberPrice 15 plus 1 at 20 give Price 50 and ProductCount
                // 3.
                Price = Price + (src.Count * src.MemberPrice);

                ProductCount += src.Count;
            }

            lblPrice.Text = Price.ToString();

            // Set to the subtotal only; the fee and other charges are not added to this label.
            lblTotlePrice.Text = Price.ToString();

            // Shows the invoice amount already stored in the order and does not recompute it.
            if (src.IsInvoice == 1)
                txtInvoicePrice.Value = src.InvoicePrice.ToString();
            else
                txtInvoicePrice.Value = "0";

            try
            {
                IDataProvider ip = DatabaseProvider.GetInstance();

                int areaid = src.AreaID;

                DataTable dt = ip.GetIndexdeliverybyid(areaid.ToString(), src.Delivery.ToString());

                // Weight is passed as an empty string, and Delivery goes to the factory as stored
                // in the order; any failure sets the fee to 0.
                txtFee.Value = BrineRio.Delivery.DeliveryFactory.GetInstance(src.Delivery).GetFreight("", ProductCount.ToString(), Price.ToString(), dt.Rows[0]["QueryArray"].ToString());
            }
            catch
            {
                txtFee.Value = "0";
            }

            // Always shown as 0; UpdateDate never reads it.
            txtSafePrice.Value = "0";

            txtPackagePrice.Value = src.ProductPackagePrice.ToString();

            txtGettingCardPrice.Value = src.GreetingCardPrice.ToString();
        }

        /// <summary>
        /// Same cookie checks as the add page: a missing cookie, an unreadable value or a wrong
        /// type sends the user to strManagePage.
        /// </summary>
        private void GetCache()
        {
            try
            {
                src = utils.Deserialize(Request.Cookies["Order_Order_Add"].Value) as BrineRio.Entity.Order;

                ctl = utils.Deserialize(Request.Cookies["Order_Order_AddCart"].Value) as List<BrineRio.Entity.Cart>;

                if (src == null || ctl == null)
                {
                    RetrunManage();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch
            {
                RetrunManage();
            }
        }

        private void RetrunManage()
        {
            try
            {
                try
                {
                    Response.Cookies.Remove("Order_Order_Add");
                }
                catch { }

                try
                {
                    Response.Cookies.Remove("Order_Order_AddCart");
                }
                catch { }

                Response.Redirect(strManagePage);
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception err)
            {
                utils.ShowErrorPage(err);
            }
        }

        private void UpdateDate()
        {
            // Price is stored as the product subtotal; the fee, invoice, package and card amounts
            // go into their own fields.
            src.Price = Convert.ToDecimal(lblPrice.Text);

            if (txtInvoicePrice.Value != "")
                src.InvoicePrice = Convert.ToDecimal(txtInvoicePrice.Value);

            src.Fee = Convert.ToDecimal(txtFee.Value);

            src.ProductPackagePrice = Convert.ToDecimal(txtPackagePrice.Value);

            src.GreetingCardPrice = Convert.ToDecimal(txtGettingCardPrice.Value);

            HttpCookie orderCookies = new HttpCookie("Order_Order_Add", utils.Serialize(src));

            Response.SetCookie(orderCookies);
        }

        #region 事件代码
        /// <summary>
        /// On success, RetrunManage clears the cookies and redirects. ThreadAbortException is
        /// rethrown so that redirect is not shown as an error page.
        /// </summary>
        protected void btnNextPage_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateDate();

                Guid guData = Guid.NewGuid();

                string strGuid = guData.ToString();

                foreach (BrineRio.Entity.Cart c in ctl)
                {
                    // Every cart line is stamped with the order's number and user before it is
                    // inserted.
                    c.Number = src.Number;

                    c.UserName = src.UserName;

                    DatabaseProvider.GetInstance().InsertOrderProduct(src.Number, c);
                }

                DatabaseProvider.GetInstance().InsertNewOrder(src);
                DatabaseProvider.GetInstance().UpdateOrderAdminRemark(src.Number, src.AdminRemark);


                RetrunManage();
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception err)
            {
                utils.ShowErrorPage(err);
            }
        }
        #endregion

        protected void btnPrevPage_Click(object sender, EventArgs e)
        {
            UpdateDate();

            Response.Redirect(strPrevPage);
        }
    }
}
