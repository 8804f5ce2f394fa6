/*
 * Shows and edits the cart step of the admin add-order flow, where the order being built and its
 * cart lines pass between pages in two cookies instead of server state. Every request first runs
 * GetCache to rebuild the order and the cart list from those cookies, and sends the user back to
 * the order manager if either is missing or cannot be read. Each button handler changes the
 * in-memory cart list and serializes it back into the cart cookie. It then either rebinds the grid
 * through DataView or redirects to the previous or next step. The order cookie is read here but
 * never rewritten.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using BrineRio.Common;
    using BrineRio.Data;
    using V5Entity=BrineRio.Entity;
    using BrineRio.Web.UI;
    /// <summary>
    /// Order_Order_Add_Cart 的摘要说明。
    /// </summary>
    public class Order_Order_Add_Cart : BrineRio.Web.UI.AdminPage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.Label lblAdd;
        protected System.Web.UI.WebControls.Label lblSelectAll;
        protected System.Web.UI.WebControls.LinkButton btnDel;
        protected System.Web.UI.WebControls.LinkButton btnClear;
        protected System.Web.UI.WebControls.LinkButton btnUpdateCart;
        protected System.Web.UI.WebControls.LinkButton btnAddProduct;
        protected System.Web.UI.WebControls.LinkButton btnNextPage;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected System.Web.UI.UserControl PageBottom;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected BrineRio.Control.ActiveControl ActiveControl;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Order being built, deserialized from the order cookie on every request; GetCache
        /// redirects away when it comes back null.
        /// </summary>
        private Entity.Order src = null;
        /// <summary>
        /// Cart lines deserialized from the cart cookie; handlers change this list and must
        /// serialize it back into the cookie for the change to reach the next request.
        /// </summary>
        private System.Collections.Generic.List<Entity.Cart> ctl = null;
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }
        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on postbacks too, so button handlers always work on the list from the incoming
            // cookie; it must run before DataView, which reads ctl.
            this.GetCache();
            if(!Page.IsPostBack)
            {				
                this.DataView();
            }		
        }

        /// <summary>
        /// 显示购物车
        /// </summary>
        private void DataView()
        {
            long Storage = 0; 
            string qTrueProductIds = "";
            // This call is used only for its column layout: any rows it returns are cleared next,
            // and a Storage column of the long local's type (Int64) is added.
            DataTable dt = DatabaseProvider.GetInstance().GetCart("1=2");
            DataTable ntpDt = null;
            dt.Rows.Clear();
            dt.Columns.Add("Storage",Storage.GetType());
            // Joins the cart's true product IDs into a comma list, e.g. lines with 5 and 9 give
            // "5,9"; an empty cart falls back to "-1".
            foreach (Entity.Cart cart in this.ctl)
            {
                if (qTrueProductIds != "") qTrueProductIds += ",";
                qTrueProductIds += cart.TrueProductId;
            }
            if (qTrueProductIds.Trim() == "")
                qTrueProductIds = "-1";
            ntpDt = DatabaseProvider.GetInstance().GetTrueProductByIds(qTrueProductIds);
            // Rows are added only when the batch lookup finds at least one true product; otherwise
            // the grid binds an empty table even if the cart has lines.
            if (ntpDt != null && ntpDt.Rows.Count > 0)
            {
                foreach(Entity.Cart cart in this.ctl)
                {
                    DataRow dr = dt.NewRow();
                    dr["ID"] = cart.ProductID;
                    dr["Name"] = cart.Name;
                    dr["CateGoryID"] = cart.CategoryID;
                    dr["Number"] = cart.Number;
                    dr["CategoryName"] = cart.CategoryName;
                    dr["MarketPrice"] = cart.MarketPrice;
                    dr["MemberPrice"] = cart.OrderPrice;
                    dr["Count"] = cart.Count;
                    // Stock is looked up again for each line by its true product ID and defaults
                    // to 0 when that product has no row.
                    DataTable tmpdt = DatabaseProvider.GetInstance().GetTrueProductByID(cart.TrueProductId.ToString());
                    if (tmpdt.Rows.Count > 0)
                        dr["Storage"] = tmpdt.Rows[0]["Store"].ToString();
                    else
                        dr["Storage"] = 0;
                    // Line total is count times order price, e.g. 3 × 12.50 gives 37.50.
                    dr["TotalPrice"] =  (decimal)cart.Count * cart.OrderPrice;
                    dt.Rows.Add(dr);
                }
            }
            
            // One more than the row count keeps every line on a single page and stays at least 1
            // for an empty cart.
            GridViewShow.PageSize = dt.Rows.Count + 1;
            GridViewShow.DataSource = dt.DefaultView;
            GridViewShow.DataBind();
        }

        /// <summary>
        /// 获取缓存
        /// </summary>
        private void GetCache()
        {
            // Reading .Value of an absent cookie throws, and the general catch below turns that
            // into a return to the manage page.
            try
            {
                //获取缓存
                this.src = (Entity.Order)utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAdd].Value);
                this.ctl = (System.Collections.Generic.List<Entity.Cart>)utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAddCart].Value);
                //清楚非法缓存
                if (this.src == null || this.ctl == null)
                {
                    this.RetrunManage();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Response.Redirect inside RetrunManage ends the request with
                // ThreadAbortException; rethrowing it keeps the general catch from treating the
                // redirect as a failure and redirecting again.
                throw;
            }
            catch
            {
                this.RetrunManage();
            }
        }

        /// <summary>
        /// 返回订单管理界面
        /// </summary>
        private void RetrunManage()
        {
            // Drops both flow cookies from the outgoing response and then redirects to the manage
            // page; each removal swallows its own error so the redirect still runs.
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
                Response.Redirect(Resources.PageFlow.Order_Order_Add_Cart_ManagePage);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // The redirect's ThreadAbortException is passed on; only other errors reach the
                // error page.
                throw;
            }
            catch(Exception exp)
            {
                utils.ShowErrorPage(exp);
            }
        }

        /// <summary>
        /// 返回商品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddProduct_Click(object sender, EventArgs e)
        {
            // Saves the current cart into its cookie before going back to add products, so the
            // product page sees the same lines.
            HttpCookie cookie = new HttpCookie(Resources.Resource.OrderCookieAddCart, utils.Serialize(this.ctl));
            Response.SetCookie(cookie);
            Response.Redirect(Resources.PageFlow.Order_Order_Add_Cart_PrevPage);
        }

        /// <summary>
        /// 填写收货信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNextPage_Click(object sender, EventArgs e)
        {
            // Checks the grid rows restored from the last render, not the cart list itself.
            if (GridViewShow.Rows.Count == 0)
            {
                utils.JsAlert("购物车为空！");
                return;
            }
            HttpCookie cookie = new HttpCookie(Resources.Resource.OrderCookieAddCart, utils.Serialize(this.ctl));
            Response.SetCookie(cookie);
            Response.Redirect(Resources.PageFlow.Order_Order_Add_Cart_NextPage);
        }

        /// <summary>
        /// 删除商品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                // CheckedIDS carries the selected product IDs separated by commas, e.g. "12,15".
                string[] strarray = CheckedIDS.Value.Split(',');

                // Walks backwards so RemoveAt does not shift lines not yet visited; the inner
                // break stops matching once line i is gone.
                for(int i = ctl.Count - 1; i >= 0; i--)
                {
                    for(int j = 0; j < strarray.Length; j++)
                    {
                        if(ctl[i].ProductID.ToString() == strarray[j])
                        {
                            ctl.RemoveAt(i);
                            break;
                        }
                    }
                }
                // The cookie is written and the grid rebound only when nothing before them throws;
                // the catch below swallows any error without a message.
                HttpCookie cookie = new HttpCookie(Resources.Resource.OrderCookieAddCart, utils.Serialize(this.ctl));
                Response.SetCookie(cookie);
                DataView();
            }
            catch { }
        }

        /// <summary>
        /// 清空购物车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            this.ctl.Clear();
            HttpCookie cookie = new HttpCookie(Resources.Resource.OrderCookieAddCart, utils.Serialize(this.ctl));
            // The serialized empty list was captured when the cookie was built, so rebinding
            // before SetCookie does not change what is sent.
            this.DataView();
            Response.SetCookie(cookie);
        }

        /// <summary>
        /// 更新购物车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnUpdateCart_Click(object sender, EventArgs e)
        {           
            bool IsBreakFor = false;

            // Matches each grid row to a cart line by the product ID in cell 1, passed through
            // utils.ClearTag, and checks the new quantity against the stock shown in cell 7.
            foreach(GridViewRow gvRow in GridViewShow.Rows)
            {                
                string strID = gvRow.Cells[1].Text;
                strID = utils.ClearTag(strID);

                foreach(Entity.Cart cart in this.ctl)
                {
                    if (cart.ProductID.ToString().Trim() == strID)
                    {
                        TextBox UpdateCount = gvRow.FindControl("txtCount") as TextBox;

                        if (utils.IsInt32(UpdateCount.Text))
                        {
                            // Example: with stock 10, an entry of 4 sets Count to 4, while 12
                            // alerts StorageNotEnough, focuses the box and leaves Count unchanged.
                            if (Convert.ToInt32(gvRow.Cells[7].Text) >= Convert.ToInt32(UpdateCount.Text))
                            {
                                cart.Count = Convert.ToInt32(UpdateCount.Text);
                            }
                            else
                            {
                                utils.JsAlert(Resources.Resource.StorageNotEnough);
                                UpdateCount.Focus();
                                // The break leaves only the inner cart loop; the outer loop goes
                                // on to the next grid row, and lines already updated keep their
                                // new counts.
                                IsBreakFor = true;
                                break;
                            }
                        }
                        else
                        {
                            utils.JsAlert(Resources.Resource.OrderMsgBuyCountMustInputNumber);
                            UpdateCount.Focus();
                            IsBreakFor = true;
                            break;
                        }
                        // Reached only when the count was accepted; the total here is MemberPrice
                        // times the new count.
                        cart.TotlePrice = cart.MemberPrice * cart.Count;
                        break;
                    }
                    if (IsBreakFor) break;
                }
            }
            // Rebinds from the updated list, then stores the list in the cart cookie for later
            // steps.
            this.DataView();

            HttpCookie cookie = new HttpCookie(Resources.Resource.OrderCookieAddCart, utils.Serialize(this.ctl));
            //设置订单Cookies
            Response.Cookies.Add(cookie);
        }
    }
}
