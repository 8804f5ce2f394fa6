/*
 * Final step of creating an order from the admin side. GetCache runs on every request and rebuilds
 * the pending order (src) and its cart lines (ctl) from two request cookies; it sends the user
 * back to the manage page if either is missing. On first load, DataView works out the product
 * subtotal, invoice tax, delivery fee, package and greeting-card charges and the grand total,
 * writes them into the form, and enables the card-deduction checkbox only when the balance covers
 * the total. Both buttons first call UpdateDate, which copies the form amounts back into the order
 * cookie. The Next button then saves the cart lines and the order, may deduct the card balance and
 * send mail, and shows a success menu.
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
using BrineRio.EmailSend;

namespace BrineRio.Admin
{
    public partial class Order_Order_Add_Finish : global::BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Rebuilt from the cookie by GetCache on every request, so changes made to it in DataView
        /// last only for that request unless UpdateDate writes them back.
        /// </summary>
        private BrineRio.Entity.Order src = null;
        private List<BrineRio.Entity.Cart> ctl = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            GetCache();

            if (!IsPostBack)
            {
                DataView();
            }        
        }

        private void DataView()
        {
            decimal Price = Convert.ToDecimal(0);

            int ProductCount = 0;

            decimal Weight = Convert.ToDecimal(0);

            // Inside this loop, src is the cart line and hides the order field of the same name.
            foreach (BrineRio.Entity.Cart src in ctl)
            {
                // Example: lines of 3 at 10 and 1 at 5.5 give Price 35.5, ProductCount 4 and the
                // sum of the two Weight values.
                Price = Price + (src.Count * src.OrderPrice);

                ProductCount += src.Count;

                Weight += src.Weight;
            }

            // Holds the product-only subtotal before any charges are added; it is the value tested
            // against the package and card FreePrice thresholds and shown in lblPrice.
            decimal order = Price;

            if (src.IsInvoice == 1)
            {
                decimal invoiceScale =0;
                try
                {
                    // The setting is used as a percentage; if reading or converting it throws,
                    // invoiceScale stays 0 and the invoice amount becomes 0.
                    invoiceScale = Convert.ToDecimal(DatabaseProvider.GetInstance().ReadSingleNode("OrderTax"));                    
                }
                catch { }
                // Example: Price 200 with OrderTax 6 gives 200 * 6 / 100 = 12.
                txtInvoicePrice.Value = Convert.ToString(Price * invoiceScale / 100);
            }
            else
                txtInvoicePrice.Value = "0";

            // Any failure here, such as no delivery row or an unknown provider, sets the fee to 0
            // and leaves Price as the product subtotal.
            try
            {
                IDataProvider ip = DatabaseProvider.GetInstance();

                int areaid = src.AreaID;

                DataTable dt = ip.GetIndexdeliverybyid(areaid.ToString(), src.Delivery.ToString());

                // Swaps the stored delivery value for the row's DllName, which is the key the
                // factory below is given.
                src.Delivery = dt.Rows[0]["DllName"].ToString();

                // Any provider name containing CUSTOM is reduced to the single key CUSTOM before
                // the factory lookup.
                if (src.Delivery.Contains("CUSTOM"))
                {
                    src.Delivery = "CUSTOM";
                }
                // Price is still the product subtotal here, so the freight is worked out from
                // weight, item count, subtotal and the row's QueryArray; the returned string
                // becomes the fee box value.
                txtFee.Value = BrineRio.Delivery.DeliveryFactory.GetInstance(src.Delivery).GetFreight(Weight.ToString(), ProductCount.ToString(), Price.ToString(), dt.Rows[0]["QueryArray"].ToString());
                Price = Price + Convert.ToDecimal(txtFee.Value);
            }
            catch
            {
                txtFee.Value = "0";
            }

            try
            {
                DataTable dt = DatabaseProvider.GetInstance().GetProductPackageSearch(src.ProductPackageID, "");

                if (dt != null && dt.Rows.Count > 0)
                {
                    // A package charge applies only while its FreePrice is above the product
                    // subtotal. Example: with FreePrice 100, an order of 80 takes the package
                    // Price, while an order of 150 keeps the amount that came from the cookie.
                    if (Convert.ToDecimal(dt.Rows[0]["FreePrice"]) > order) { src.ProductPackagePrice = Convert.ToDecimal(dt.Rows[0]["Price"]); }
                }
            }
            catch { }

            txtPackagePrice.Value = src.ProductPackagePrice.ToString();

            Price = Price + src.ProductPackagePrice;

            try
            {
                DataTable dt = DatabaseProvider.GetInstance().GetGreetingCardSearch(src.GreetingCardID, "");

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Uses the same FreePrice rule as the package, applied to the greeting card.
                    if (Convert.ToDecimal(dt.Rows[0]["FreePrice"]) > order) { src.GreetingCardPrice = Convert.ToDecimal(dt.Rows[0]["Price"]); }
                }
            }
            catch { }

            txtGettingCardPrice.Value = src.GreetingCardPrice.ToString();

            Price = Price + Convert.ToDecimal(txtGettingCardPrice.Value);

            lblPrice.Text = order.ToString();

            // The grand total is subtotal + fee + package + card + invoice. Example: 200 + 10 + 5
            // + 0 + 12 = 227.
            Price = Price + Convert.ToDecimal(txtInvoicePrice.Value);

            lblTotlePrice.Text = Price.ToString();

            // Payment "UserCard" checks the user-card balance; any other payment value checks the
            // shop-card balance. The checkbox is enabled only when a row exists and CardPrise is
            // at least the displayed total.
            if (src.Payment == "UserCard")
            {
                DataTable dt = DatabaseProvider.GetInstance().GetOrderUserCardByUserName(src.UserName);

                if (dt != null && dt.Rows.Count > 0)
                {

                    if (Convert.ToDouble(dt.Rows[0]["CardPrise"]) < Convert.ToDouble(lblTotlePrice.Text))
                    {
                        chkIsInvoice.Enabled = false;

                        Label1.Text = "<span style='color:Red'>卡内余额不足，不能使用立即扣除功能</span>";
                    }
                    else
                    {
                        chkIsInvoice.Enabled = true;

                        Label1.Text = "<span style='color:Green'>勾选生成订单后，会扣除您会员卡中的余额</span>";
                    }
                }
                else
                {
                    chkIsInvoice.Enabled = false;

                    Label1.Text = "<span style='color:Red'>卡内余额不足，不能使用立即扣除功能</span>";
                }
            }
            else
            {
                DataTable dt = DatabaseProvider.GetInstance().GetOrderShopCardByUserName(src.UserName);

                if (dt != null && dt.Rows.Count > 0)
                {

                    if (Convert.ToDouble(dt.Rows[0]["CardPrise"]) < Convert.ToDouble(lblTotlePrice.Text))
                    {
                        chkIsInvoice.Enabled = false;

                        Label1.Text = "<span style='color:Red'>卡内余额不足，不能使用立即扣除功能</span>";
                    }
                    else
                    {
                        chkIsInvoice.Enabled = true;

                        Label1.Text = "<span style='color:Green'>勾选生成订单后，会扣除您购物卡中的余额</span>";
                    }
                }
                else
                {
                    chkIsInvoice.Enabled = false;

                    Label1.Text = "<span style='color:Red'>卡内余额不足，不能使用立即扣除功能</span>";
                }
            }
        }

        /// <summary>
        /// A missing cookie throws when .Value is read, and that exception lands in the general
        /// catch. ThreadAbortException is rethrown so the abort raised by Response.Redirect inside
        /// RetrunManage is not handled a second time.
        /// </summary>
        private void GetCache()
        {
            try
            {
                src = utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAdd].Value) as BrineRio.Entity.Order;

                ctl = utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAddCart].Value) as List<BrineRio.Entity.Cart>;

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

        /// <summary>
        /// Each cookie removal is wrapped on its own so that a failure there cannot stop the
        /// redirect to the manage page.
        /// </summary>
        private void RetrunManage()
        {
            try
            {
                try
                {
                    Response.Cookies.Remove(Resources.Resource.OrderCookieAdd);
                }
                catch { }

                try
                {
                    Response.Cookies.Remove(Resources.Resource.OrderCookieAddCart);
                }
                catch { }
                Response.Redirect(Resources.PageFlow.Order_Order_Add_Finish_ManagePage);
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

        /// <summary>
        /// Reads the amounts DataView put into the controls as they come back on postback. An empty
        /// invoice box leaves src.InvoicePrice unchanged. The order is then serialized into the
        /// cookie again so the previous step sees these amounts.
        /// </summary>
        private void UpdateDate()
        {
            src.Price = Convert.ToDecimal(lblPrice.Text);

            if (txtInvoicePrice.Value != "")
                src.InvoicePrice = Convert.ToDecimal(txtInvoicePrice.Value);

            src.Fee = Convert.ToDecimal(txtFee.Value);

            src.ProductPackagePrice = Convert.ToDecimal(txtPackagePrice.Value);

            src.GreetingCardPrice = Convert.ToDecimal(txtGettingCardPrice.Value);

            HttpCookie orderCookies = new HttpCookie(Resources.Resource.OrderCookieAdd, utils.Serialize(src));

            Response.SetCookie(orderCookies);
        }

        /// <summary>
        /// The steps run in this order: save the amounts, insert each cart line under the order
        /// number, total the line prices, insert the order and save the admin remark. Any exception
        /// shows an alert and sets IsTrue to false, which skips the deduction, the mail and the
        /// success menu.
        /// </summary>
        protected void btnNextPage_Click(object sender, EventArgs e)
        {
            bool IsTrue = true;
            try
            {
                UpdateDate();

                Guid guData = Guid.NewGuid();

                string strGuid = guData.ToString();

                foreach (BrineRio.Entity.Cart c in ctl)
                {
                    c.UserName = src.UserName;

                    DatabaseProvider.GetInstance().InsertOrderProduct(src.Number, c);

                    // Adds onto whatever NewProductPrice already held in the deserialized order.
                    src.NewProductPrice = src.NewProductPrice + (c.Count * c.OrderPrice);
                }

                src.OldProductPrice = src.NewProductPrice;

                // Price enters this step as the product subtotal from UpdateDate. Example: 200 +
                // 12 + 10 + 5 + 0 = 227, which matches lblTotlePrice.
                src.Price = src.Price + src.InvoicePrice + src.Fee + src.ProductPackagePrice + src.GreetingCardPrice;

                DatabaseProvider.GetInstance().InsertNewOrder(src);
                DatabaseProvider.GetInstance().UpdateOrderAdminRemark(src.Number, src.AdminRemark);
            }
            catch
            {
                utils.JsAlert(Resources.Resource.CreateOrderError);
                IsTrue = false;
            }

            // The balance is checked again at click time, so the deduction and the order update
            // happen only if the card still covers the total.
            if (IsTrue && chkIsInvoice.Checked)
            {
                if (src.Payment == "UserCard")
                {
                    DataTable dt = DatabaseProvider.GetInstance().GetOrderUserCardByUserName(src.UserName);

                    if (dt != null && dt.Rows.Count > 0)
                    {

                        if (Convert.ToDouble(dt.Rows[0]["CardPrise"]) >= Convert.ToDouble(lblTotlePrice.Text))
                        {
                            // Convert.ToInt32 on a decimal rounds half to even, so a total of
                            // 227.5 deducts 228 and 226.5 deducts 226.
                            DatabaseProvider.GetInstance().UpdateOrderUserCardByUserName(Convert.ToInt32(Convert.ToDecimal(lblTotlePrice.Text)), src.UserName);

                            DatabaseProvider.GetInstance().UpdateOrderByUserName(src.UserName,src.Number);
                        }
                    }
                }
                else
                {
                    DataTable dt = DatabaseProvider.GetInstance().GetOrderShopCardByUserName(src.UserName);

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        if (Convert.ToDouble(dt.Rows[0]["CardPrise"]) >= Convert.ToDouble(lblTotlePrice.Text))
                        {
                            DatabaseProvider.GetInstance().UpdateOrderShopCardByUserName(Convert.ToInt32(Convert.ToDecimal(lblTotlePrice.Text)), src.UserName);

                            DatabaseProvider.GetInstance().UpdateOrderByUserName(src.UserName, src.Number);
                        }
                    }
                }
            }

            if (IsTrue)
            {
                try
                {
                    // Mail is sent only when the Finish setting equals "1"; any failure in this
                    // block is ignored, so the order still reports success.
                    BrineRio.Entity.BaseConfigNode htCBARG = DatabaseProvider.GetInstance().ReadMutiNode("WhenOrderOperate/Finish");

                    if (htCBARG.Value == "1")
                    {
                        ISendProvider instance = MailSend.GetInstance("Order");

                        string[] arrCode2 = { src.Number, "5" };

                        instance.ProcessMailContent(arrCode2, DatabaseProvider.GetInstance().GetEmailConfigDefault());
                    }
                }
                catch { }
            }

            if (IsTrue)
            {
                // Pairs of caption and URL; {0} in the next-page URL is replaced with the order
                // number.
                string[] strMenu = { Resources.Resource.GoOnViewOrder, Resources.PageFlow.Order_Order_Add_Finish_NextPage.Replace("{0}", src.Number), Resources.Resource.ReturnList, Resources.PageFlow.Order_Order_Add_Finish_ManagePage };

                utils.ShowSuccess(strMenu);
            }
        }

        /// <summary>
        /// Saves the current amounts into the cookie before going back, so the previous step keeps
        /// them.
        /// </summary>
        protected void btnPrevPage_Click(object sender, EventArgs e)
        {
            UpdateDate();

            Response.Redirect(Resources.PageFlow.Order_Order_Add_Finish_PrevPage);
        }
    }
}
