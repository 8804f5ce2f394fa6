/*
 * Invoice and admin-remark step of the order-creation wizard. Each request restores the pending
 * order and cart from cookies and returns to the manage page when either cannot be read. On first
 * load the invoice checkbox, the invoice title and the remark are filled from the order, and
 * toggling the checkbox enables or disables the title box. Both navigation buttons copy the form
 * back into the order, store it in the order cookie and redirect to the neighbouring step.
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
    /// 订单管理－备注及赠品
    /// </summary>
    public class Order_Order_Add_Others : BrineRio.Web.UI.AdminPage
    {
        protected HtmlHead Head1;
        protected Label lblAdd;
        protected Label Label3;
        protected CheckBox chkIsInvoice;
        protected Label Label2;
        protected TextBox txtInvoiceHead;
        protected Label Label5;
        protected TextBox txtAdminRemark;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator revAdminRemark;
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
        /// The order restored from the cookie, which the form edits and UpdateDate writes back. The
        /// cart is only loaded and null-checked.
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
            // Restores the order on every request, postbacks included, so UpdateDate has an object
            // to write into.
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
            // IsInvoice is an int flag and only 1 counts as wanting an invoice. Any other value
            // shows the unchecked state, with the title box empty and disabled.
            if (src.IsInvoice == 1)
            {
                chkIsInvoice.Checked = true;
                txtInvoiceHead.Enabled = true;
                txtInvoiceHead.Text = src.InvoiceHead;
            }
            else
            {
                chkIsInvoice.Checked = false;
                txtInvoiceHead.Enabled = false;
            }
            // The remark is shown whatever the invoice state.
            txtAdminRemark.Text = src.AdminRemark;
        }

        protected void chkIsInvoice_CheckedChanged(object sender, EventArgs e)
        {
            // Only the enabled state changes here. The title text is kept until UpdateDate clears
            // it.
            bool status = this.chkIsInvoice.Checked;
            txtInvoiceHead.Enabled = status;
        }

        private void GetCache()
        {
            try
            {
                // A missing cookie makes reading .Value throw, which the general catch routes to
                // RetrunManage.
                src = utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAdd].Value) as Order;
                ctl = (utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAddCart].Value) as List<Cart>);
                if (src == null || ctl == null)
                {
                    RetrunManage();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Lets the ThreadAbortException from Response.Redirect finish the request instead
                // of being caught as an error.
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
                    // Each cookie removal is wrapped on its own so that a failure cannot block the
                    // redirect to the manage page.
                    Response.Cookies.Remove(Resources.Resource.OrderCookieAdd);
                }
                catch
                {
                }
                try
                {
                    Response.Cookies.Remove(Resources.Resource.OrderCookieAddCart);
                }
                catch
                {
                }
                Response.Redirect(Resources.PageFlow.Order_Order_Add_Others_ManagePage);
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
            // Unchecked clears the title so no stale title stays in the cookie. Checked stores the
            // textbox exactly as entered, even if empty.
            if (chkIsInvoice.Checked)
            {
                src.IsInvoice = 1;
                src.InvoiceHead = txtInvoiceHead.Text;
            }
            else
            {
                 src.IsInvoice = 0;
                 src.InvoiceHead = "";
            }
            // The remark is saved in both branches.
            src.AdminRemark = txtAdminRemark.Text;
            // Only the order cookie is rewritten; the cart cookie is left as it came in.
            HttpCookie cookie = new HttpCookie(Resources.Resource.OrderCookieAdd, utils.Serialize(src));
            Response.SetCookie(cookie);
        }
        protected void btnNextPage_Click(object sender, EventArgs e)
        {
            // Saves first, as the redirect ends the request.
            UpdateDate();
            Response.Redirect(Resources.PageFlow.Order_Order_Add_Others_NextPage);
        }
        protected void btnPrevPage_Click(object sender, EventArgs e)
        {
            UpdateDate(); 
            Response.Redirect(Resources.PageFlow.Order_Order_Add_Others_PrevPage);
        }
        #endregion
        //---------------------------------------------------------
    }
}
