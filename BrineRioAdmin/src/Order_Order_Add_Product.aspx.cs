/*
 * Product-selection step of the order-creation wizard, where an admin searches real products and
 * adds them to the pending order's cart. Each request restores the order and cart from cookies and
 * returns to the manage page when either fails. The first load only fills the category filter, and
 * the grid is filled only when the search button runs DataView. Adding to the cart looks up the
 * product whose id sits in a hidden field, appends a one-item cart line priced for the order's
 * user, and writes the cart cookie back. Viewing the cart saves it and moves to the next step.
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
    /// 订单管理－产品订单选择
    /// </summary>
    public class Order_Order_Add_Product : BrineRio.Web.UI.AdminPage
    {
        protected HtmlHead Head1;
        protected Label lblAdd;
        protected Label Label1;
        protected TextBox txtName;
        protected Label Label2;
        protected TextBox txtNumber;
        protected Label Label9;
        protected TextBox txtPriceMin;
        protected TextBox txtPriceMax;
        protected Label Label10;
        protected DropDownList ddlIsOnSale;
        protected Label Label11;
        protected DropDownList ddlIsRecommond;
        protected Label Label3;
        protected DropDownList ddlCategory;
        protected Button btnSearch;
        protected Label lblSelectAll;
        protected LinkButton btnAddToCart;
        protected LinkButton btnViewCart;
        protected BrineRioGridView BrineRioGridView1;
        protected BrineRioGridView GridViewShow;
        protected UserControl PageBottom;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected BrineRio.Control.ActiveControl ActiveControl;
        protected HtmlForm form1;

        /// <summary>
        /// src supplies the user name used for pricing. ctl is the cart that btnAddToCart_Click
        /// extends and that both cart handlers serialize back to the cookie.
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
            // Restores the order and cart before any click handler runs, because the cart handlers
            // read and extend ctl.
            GetCache();
            if (!IsPostBack)
            {
                // The grid stays empty until a search is run.
                InitProductCategory();
               
            }
        }
        private void InitProductCategory()
        {
            // Any failure is swallowed, leaving the dropdown with whichever items were added
            // before it.
            try
            {
                DataTable dt = null;
                ListItem l = new ListItem();
                ddlCategory.Items.Clear();
                l.Text = Resources.Resource.DropdownList_ALL;
                // The all-categories item has value " ", which DataView trims to an empty category
                // filter.
                l.Value = " ";
                ddlCategory.Items.Add(l);
                dt = BrineRio.Data.DatabaseProvider.GetInstance().GetCategoryAll();
                // Rows pass through the shared ordering and renaming helpers before the Name and
                // ID columns are read.
                dt = utils.OrderData(dt, true, true);
                dt = utils.ResetDataName(dt);
                foreach (DataRow dr in dt.Rows)
                {
                    l = new ListItem();
                    l.Text = dr["Name"].ToString();
                    l.Value = dr["ID"].ToString();
                    ddlCategory.Items.Add(l);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        private void DataView()
        {
            try
            {
                // Text filters and dropdown values are trimmed, but the price bounds are passed as
                // typed. The empty-string arguments fill filters this page does not offer.
                DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetTrueProductSearch(this.txtName.Text.Trim(), this.txtNumber.Text.Trim(),
                    this.ddlCategory.SelectedValue.Trim(),this.txtPriceMin.Text, txtPriceMax.Text, this.ddlIsOnSale.SelectedValue.Trim(),"","","", this.ddlIsRecommond.SelectedValue.Trim(),"","");
                this.GridViewShow.DataSource = dt.DefaultView;
                this.GridViewShow.DataBind();
            }
            catch(Exception ex)
            {
                // Any search or binding error goes to the shared error page.
                utils.ShowErrorPage(ex);
            }
        }
        private void GetCache()
        {
            try
            {
                src = utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAdd].Value) as Order;
                ctl = (utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAddCart].Value) as List<Cart>);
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
                Response.Redirect(Resources.PageFlow.Order_Order_Add_Product_ManagePage);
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
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataView();
        }

        protected void btnViewCart_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves the cart before leaving. Redirect with false does not end the request, so
                // no ThreadAbortException is raised here.
                HttpCookie cookie = new HttpCookie(Resources.Resource.OrderCookieAddCart, utils.Serialize(ctl));
                Response.SetCookie(cookie);
                Response.Redirect(Resources.PageFlow.Order_Order_Add_Product_NextPage, false);
            }
            catch
            {
            }
        }
        protected void btnAddToCart_Click(object sender, EventArgs e)
        {
            try
            {
                int productID = 0;
                bool ishadflag = false;
                // The hidden field holds the selected product id. Only the first returned row is
                // used.
                string ids = CheckedIDS.Value;
                long store = 0;
                decimal Price = 0;
                DataRow dr=null;
                DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetTrueProductByID(ids);
              
                // When no row is found, nothing is added and no alert is shown.
                if (dt!=null&&dt.Rows.Count>0)
                {
                    dr = dt.Rows[0];
                    productID = Convert.ToInt32(utils.IsNull(dr["ProductId"]));
                    store = Convert.ToInt64(dr["Store"]);
                    // Stock must be positive. Zero or negative stock shows the not-enough alert
                    // and adds nothing.
                    if (store > 0)
                    {
                        ishadflag = false;
                        // Duplicates are detected by ProductID, so a product already in the cart
                        // is not added again and its count is not raised.
                        foreach (Cart c in ctl)
                        {
                            if (productID == c.ProductID)
                            {
                                ishadflag = true;
                                break;
                            }
                        }
                        if (!ishadflag)
                        {
                            Cart cart = new Cart();
                            cart.UserName = src.UserName;
                            cart.ProductID = productID;
                            cart.TrueProductId = Convert.ToInt32(dr["ID"]);
                            cart.CategoryID = Convert.ToInt32(dr["CategoryID"]);
                            cart.Number = dr["Number"].ToString();
                            cart.CategoryName = dr["CategoryName"].ToString();
                            cart.Name = dr["pName"].ToString();
                            cart.MarketPrice = Convert.ToDecimal(dr["MarketPrice"]);
                            cart.MemberPrice = Convert.ToDecimal(dr["Price"]);
                            // A blank user name takes the row's Price. Otherwise the group-based
                            // price from getTruePrice, which comes back as a string, is converted.
                            if (src.UserName.Trim() == "")
                                cart.OrderPrice = Convert.ToDecimal(dr["Price"]);
                            else
                                cart.OrderPrice = Convert.ToDecimal(getTruePrice(productID.ToString(), cart.TrueProductId.ToString(), cart.UserName));
                            // A new line starts with a count of 1, so its total equals the unit
                            // price.
                            cart.TotlePrice = cart.OrderPrice;
                            cart.Count = 1;
                            cart.Score = Convert.ToInt32(dr["Score"]);
                            cart.Weight = Convert.ToDecimal(dr["Weight"]);
                            cart.IsChangeSale = Convert.ToInt32(dr["IsChangedBuy"]);
                            // Only an IsVirtual value of "1" sets IsEntity; any other value leaves
                            // it untouched.
                            if (dr["IsVirtual"].ToString() == "1")
                                cart.IsEntity = 1;
                            cart.Src = dr["SrcDetail"].ToString();
                            cart.PropertysText = dr["PdtDesc"].ToString();
                            ctl.Add(cart);
                        }
                    }
                    else
                    {
                        utils.JsAlert(Resources.Resource.StorageNotEnough);
                    }
                    // Runs whenever a product row was found, including the out-of-stock and
                    // duplicate cases. So the cookie write and the added-to-cart alert follow
                    // every successful lookup.
                    HttpCookie cookie = new HttpCookie(Resources.Resource.OrderCookieAddCart, utils.Serialize(ctl));
                    Response.SetCookie(cookie);
                    utils.JsAlert(Resources.Resource.HasBeenSelectedGoodsAddToCart);
                }
            }
            catch(Exception ex)
            {
                // Lookup, conversion or cookie errors all go to the shared error page.
                utils.ShowErrorPage(ex);
            }
        }
        /// <summary>
      /// 获取用户的价格
      /// </summary>
      /// <param name="userName">用户名</param>
        private string getTruePrice(string id, string trueId, string userName)
        {
            // The user's first row supplies the group id. That id is used for both the group price
            // lookup and the discount.
            DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetUserByName(userName);
            string result = dt.Rows[0]["groupid"].ToString();
            string price = "0";
            // A group-specific price row, when present, wins, and its first column is returned as
            // is.
            dt = BrineRio.Data.DatabaseProvider.GetInstance().GetIndexProductPrice(id, trueId, result);
            if (dt.Rows.Count != 0)
            {
                price = dt.Rows[0][0].ToString();
            }
            else
            {
                dt = BrineRio.Data.DatabaseProvider.GetInstance().GetIndextrueproductdetail(trueId);
                // If the true-product detail row is absent, the price stays "0".
                if (dt.Rows.Count > 0)
                {
                    string originalPrice = dt.Rows[0]["price"].ToString();
                    dt = BrineRio.Data.DatabaseProvider.GetInstance().GetUserGroupById(result);
                    string discount = dt.Rows[0]["discount"].ToString();
                    // The detail price is scaled by the group discount as a percentage and rounded
                    // to 2 places. For example, price 200 and discount 85 give 200 / 100 * 85 =
                    // 170.00.
                    price = System.Math.Round((Decimal.Parse(originalPrice) / 100 * Decimal.Parse(discount)), 2).ToString();
                }
                else
                    price = "0";
            }
            return price;
        }
        #endregion
        //---------------------------------------------------------
    }
}
