/*
 * Lets an admin pick one product package for an order that is built across several pages, with the
 * order and its cart carried between pages in two serialized cookies. Each request first restores
 * both objects through GetCache, which returns to the manage page if either one is missing or
 * unreadable. On first load the package list is bound, and the row whose value matches the stored
 * package ID is pre-checked. Next and Previous write the chosen ID back into the order cookie
 * before redirecting, and Next will not leave while the selection is empty.
 */
using System;
using System.Data;
using BrineRio.Data;
using BrineRio.Web.UI;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Control;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BrineRio.EmailSend;
using System.Collections.Generic;

namespace BrineRio.Admin
{
    public class Order_Order_Add_Package : AdminPage
    {
        protected HtmlHead Head1;
        protected Label lblAdd;
        protected BrineRioGridView GridViewShow;
        protected Button btnPrevPage;
        protected Button btnNextPage;
        protected UserControl PageBottom;
        protected HiddenField CheckedIDS;
        protected HiddenField AlertInfo;
        protected UserControl Alert;
        protected HtmlForm form1;

        /// <summary>
        /// Order restored from the cookie on every request. DataView, the row handler and
        /// UpdateData all read or change it, so GetCache must have set it first.
        /// </summary>
        private Order src = null;
        // 保存购物车信息
        private List<Cart> ctl = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            // 获得 cookie
            GetCache();
            if (!IsPostBack)
            {
                // 显示信息
                DataView();
            }
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        private void DataView()
        {
            // 得到数据
            DataTable dtAll = DatabaseProvider.GetInstance().GetProductPackageSearch(-1, "");
            if (!(dtAll == null || dtAll.Rows.Count <= 0))
            {
                // 绑定数据
                this.GridViewShow.DataSource = dtAll.DefaultView;
                // Page size equals the row count, so every package shows on a single page: 12 rows
                // give a PageSize of 12 and one page.
                this.GridViewShow.PageSize = dtAll.Rows.Count;
                this.GridViewShow.DataBind();
            }
            // Seeds the hidden selection with the stored ID, so pressing Next without clicking a
            // radio keeps the earlier choice.
            this.CheckedIDS.Value = this.src.ProductPackageID.ToString().Trim();
        }
        protected void GridViewShow_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                HtmlInputRadioButton objRadioBox = e.Row.Cells[0].FindControl("RadioBoxID") as HtmlInputRadioButton;
                // Compares as trimmed text: a stored ID of 5 becomes "5" and checks the radio
                // whose value is "5".
                if (this.src.ProductPackageID.ToString().Trim() == objRadioBox.Value.Trim())
                {
                    objRadioBox.Checked = true;
                }
            }
        }

        /// <summary>
        /// 获得 cookie
        /// </summary>
        private void GetCache()
        {
            try
            {
                // A missing cookie makes .Value throw, which lands in the general catch below and
                // redirects.
                this.src = (Order)(utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAdd].Value));
                this.ctl = (List<Cart>)(utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAddCart].Value));
                if (this.src == null || this.ctl == null)
                {
                    RetrunManage();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Response.Redirect ends the request by raising ThreadAbortException; rethrowing
                // it keeps the general catch from treating the redirect as a failure.
                throw;
            }
            catch
            {
                RetrunManage();
            }

        }

        /// <summary>
        /// 返回管理界面
        /// </summary>
        private void RetrunManage()
        {
            try
            {
                try
                {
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

                Response.Redirect(Resources.PageFlow.Order_Order_Add_Package_ManagePage);
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex2)
            {
                utils.ShowErrorPage(ex2);
            }
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataView();
        }

        protected void btnNextPage_Click(object sender, EventArgs e)
        {
            // With no selection the alert text comes from the AlertInfo field, and the cookie is
            // left unchanged.
            if (CheckedIDS.Value == "")
            {
                utils.JsAlert(AlertInfo.Value);
                return;
            }

            UpdateData();
            Response.Redirect(Resources.PageFlow.Order_Order_Add_Package_NextPage);
        }

        protected void btnPrevPage_Click(object sender, EventArgs e)
        {
            // Previous saves without checking the selection, so going back keeps whatever was
            // chosen.
            UpdateData();
            Response.Redirect(Resources.PageFlow.Order_Order_Add_Package_PrevPage);
        }

        /// <summary>
        /// 更新 cookie
        /// </summary>
        private void UpdateData()
        {
            // For example, "7" stores 7, while an empty or non-numeric value stores 0.
            if (utils.IsInt32(CheckedIDS.Value))
            {
                src.ProductPackageID = Convert.ToInt32(CheckedIDS.Value);
            }
            else
            {
                src.ProductPackageID = 0;
            }
            // Only the order cookie is rewritten; the cart cookie stays as it was received.
            HttpCookie cok = new HttpCookie(Resources.Resource.OrderCookieAdd, utils.Serialize(src));
            Response.SetCookie(cok);
        }
    }
}
