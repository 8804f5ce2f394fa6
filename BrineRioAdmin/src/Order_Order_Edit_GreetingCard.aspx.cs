/*
 * Greeting-card page used when editing an order, with the same cookie-driven steps as the add
 * wizard. Every request restores the order and cart from the cookies named Order_Order_Add and
 * Order_Order_AddCart, and redirects to the manage page if either is missing or unreadable. On
 * first load all cards are listed on one page, and the order's card is pre-selected through a
 * hidden field and row binding. The navigation buttons store only the chosen card id in the order
 * cookie and redirect to the pages held in the three string fields.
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
    /// 订单修改－贺卡选择
    /// </summary>
    public class Order_Order_Edit_GreetingCard : BrineRio.Web.UI.AdminPage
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
        /// Redirect targets read by RetrunManage and the two navigation handlers.
        /// </summary>
        private string strManagePage = "Order_Order_Manage.aspx";
        private string strPrevPage = "Order_Order_Add_Package.aspx";
        private string strNextPage = "Order_Order_Add_Others.aspx";

        /// <summary>
        /// The order and cart restored by GetCache. Only src is changed and saved on this page.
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
            // Runs before the IsPostBack test so the click handlers have the cookie's order to
            // update.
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
            DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetGreetingCardSearch(-1, "");
            if (!(dt == null || dt.Rows.Count <= 0))
            {
                this.GridViewShow.DataSource = dt.DefaultView;
                // Setting PageSize to the row count shows every card on a single page.
                this.GridViewShow.PageSize = dt.Rows.Count;
                this.GridViewShow.DataBind();
            }
            // Seeds the selection with the stored id. A stored 0 becomes "0", which is not empty,
            // so Next is allowed without a new choice.
            CheckedIDS.Value = src.GreetingCardID.ToString().Trim();
        }
        protected void GridViewShow_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The radio input named RadioBoxID in the first cell is checked when its value
                // equals the order's card id.
                HtmlInputRadioButton ctrlSelect = (HtmlInputRadioButton)e.Row.Cells[0].FindControl("RadioBoxID");
                if (src.GreetingCardID.ToString().Trim() == ctrlSelect.Value.Trim())
                {
                    ctrlSelect.Checked = true;
                }
            }
        }

        private void GetCache()
        {
            try
            {
                // A missing cookie makes reading .Value throw, and the general catch sends the
                // user to the manage page.
                src = utils.Deserialize(Request.Cookies["Order_Order_Add"].Value) as Order;
                ctl = (utils.Deserialize(Request.Cookies["Order_Order_AddCart"].Value) as List<Cart>);
                if (src == null || ctl == null)
                {
                    RetrunManage();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrows the ThreadAbortException from Response.Redirect so the redirect
                // completes rather than being handled as an error.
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
                    // Each cookie removal is wrapped separately so that a failure cannot prevent
                    // the redirect.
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
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataView();
        }
        protected void btnNextPage_Click(object sender, EventArgs e)
        {
            // An empty selection shows the message kept in the AlertInfo hidden field and stays on
            // the page.
            if (CheckedIDS.Value == "")
            {
                utils.JsAlert(AlertInfo.Value);
            }
            else
            {
                // Saves before redirecting, because the redirect ends the request.
                UpdateData();
                Response.Redirect(strNextPage);
            }
           
        }
        protected void btnPrevPage_Click(object sender, EventArgs e)
        {
            UpdateData();
            Response.Redirect(strPrevPage);
        }
        private void UpdateData()
        {
            // Only the card id is stored. For example "5" stores card 5, and a non-integer value
            // resets it to 0.
            if (utils.IsInt32(CheckedIDS.Value))
            {
                src.GreetingCardID = Convert.ToInt32(CheckedIDS.Value);
            }
            else
            {
                src.GreetingCardID = 0;
            }
            // Rewrites the same cookie GetCache reads, so later steps see the chosen card.
            HttpCookie cookie = new HttpCookie("Order_Order_Add", utils.Serialize(src));
            Response.SetCookie(cookie);
        }
        #endregion
        //---------------------------------------------------------
    }
}
