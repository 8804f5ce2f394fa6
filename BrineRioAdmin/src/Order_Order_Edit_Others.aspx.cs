/*
 * Invoice and remark page used when editing an order. Each request reloads the order and cart from
 * the Order_Order_Add and Order_Order_AddCart cookies, going to the manage page if either fails.
 * On first load, when IsInvoice is 1, the invoice checkbox and the type, title and amount fields
 * are filled from the order, and the remark is always shown. The checkbox enables or disables all
 * three invoice fields together. Both navigation buttons copy the form into the order, rewrite the
 * order cookie and redirect to the page in the matching string field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using BrineRio.Entity;
using BrineRio.Control;
using BrineRio.Common;

namespace BrineRio.Admin
{
    /// <summary>
    /// 订单修改－备注及赠品修改
    /// </summary>
    public class Order_Order_Edit_Others : BrineRio.Web.UI.AdminPage
    {
        protected HtmlHead Head1;
        protected Label lblAdd;
        protected Label Label3;
        protected CheckBox chkIsInvoice;
        protected Label Label1;
        protected TextBox txtInvoiceType;
        protected Label Label2;
        protected TextBox txtInvoiceHead;
        protected Label Label8;
        protected NumberBox txtInvoicePrice;
        protected Label Label5;
        protected TextBox txtAdminRemark;
        protected Button btnPrevPage;
        protected Button btnNextPage;
        protected HtmlGenericControl content1;
        protected UserControl PageBottom;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected BrineRio.Control.ActiveControl ActiveControl;
        protected HtmlForm form1;

        /// <summary>
        /// Redirect targets used by RetrunManage and the two navigation handlers.
        /// </summary>
        private string strManagePage = "Order_Order_Manage.aspx";
        private string strPrevPage = "Order_Order_Add_GreetingCard.aspx";
        private string strNextPage = "Order_Order_Add_Finish.aspx";

        /// <summary>
        /// The order is edited and saved here; the cart is only loaded and null-checked.
        /// </summary>
        Order src = null;
        List<Cart> ctl = null;

        #region -------------------------属性定义--------------------------
        /// <summary>
        /// 适配器
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return Context.Profile as System.Web.Profile.DefaultProfile;
            }
        }
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }
        #endregion
        //---------------------------------------------------------



        #region -------------------------成员方法--------------------------
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Restores the order on every request so UpdateDate, run from the click handlers, has
            // it to fill.
            GetCache();
            if (!IsPostBack)
            {
                DataView();
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void DataView()
        {
            // Only an IsInvoice of 1 fills and enables the invoice fields. Any other value shows
            // them disabled and empty.
            if (src.IsInvoice == 1)
            {
                chkIsInvoice.Checked = true;
                txtInvoiceType.Enabled = true;
                txtInvoiceHead.Enabled = true;
                txtInvoicePrice.Enabled = true;
                txtInvoiceType.Text = src.InvoiceType;
                txtInvoiceHead.Text = src.InvoiceHead;
                // The stored amount is shown through its default string form.
                txtInvoicePrice.Value = src.InvoicePrice.ToString();
            }
            else
            {
                chkIsInvoice.Checked = false;
                txtInvoiceType.Enabled = false;
                txtInvoiceHead.Enabled = false;
                txtInvoicePrice.Enabled = false;
            }
            // The remark is shown whatever the invoice state.
            txtAdminRemark.Text = src.AdminRemark;
        }

        protected void chkIsInvoice_CheckedChanged(object sender, EventArgs e)
        {
            // The three invoice fields are toggled together. Their text is kept until UpdateDate
            // clears it.
            bool status = this.chkIsInvoice.Checked;
            txtInvoiceType.Enabled = status;
            txtInvoiceHead.Enabled = status;
            txtInvoicePrice.Enabled = status;
        }

        private void GetCache()
        {
            try
            {
                // A missing cookie makes reading .Value throw, which the general catch routes to
                // RetrunManage.
                src = utils.Deserialize(Request.Cookies["Order_Order_Add"].Value) as Order;
                ctl = (utils.Deserialize(Request.Cookies["Order_Order_AddCart"].Value) as List<Cart>);
                if (src == null || ctl == null)
                {
                    RetrunManage();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Lets the ThreadAbortException raised by Response.Redirect end the request
                // normally.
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
                    // Each removal is wrapped on its own so a failure cannot block the redirect.
                    Response.Cookies.Remove("Order_Order_Add");
                }
                catch
                {
                }
                try
                {
                    Response.Cookies.Remove("Order_Order_AddCart");
                }
                catch
                {
                }
                Response.Redirect(strManagePage);
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                BrineRio.Common.utils.ShowErrorPage(ex);
            }
        }
        private void UpdateDate()
        {
            // Checked copies the type, title and amount, converting the amount to decimal.
            // Unchecked resets type and title to empty and the amount to 0, so no stale invoice
            // data remains.
            if (chkIsInvoice.Checked)
            {
                src.IsInvoice = 1;
                src.InvoiceType = txtInvoiceType.Text;
                src.InvoiceHead = txtInvoiceHead.Text;
                src.InvoicePrice = Convert.ToDecimal(txtInvoicePrice.Value);
            }
            else
            {
                src.IsInvoice = 0;
                src.InvoiceType = "";
                src.InvoiceHead = "";
                src.InvoicePrice = 0;
            }
            // The remark is saved in both branches.
            src.AdminRemark = txtAdminRemark.Text;
            // Only the order cookie is rewritten; the cart cookie is unchanged.
            HttpCookie cookie = new HttpCookie("Order_Order_Add", utils.Serialize(src));
            Response.SetCookie(cookie);
        }
        protected void btnNextPage_Click(object sender, EventArgs e)
        {
            // Saves first, since the redirect ends the request.
            UpdateDate();
            Response.Redirect(strNextPage);
        }
        protected void btnPrevPage_Click(object sender, EventArgs e)
        {
            UpdateDate(); 
            Response.Redirect(strPrevPage);
        }
        #endregion
        //---------------------------------------------------------
    }
}
