/*
 * Merges one unpaid order (the "from" order) into another (the "to" order) of the same user. The
 * admin searches users, picks one to list that user's unpaid orders in two dropdowns, and each
 * choice is copied into a text box that btnMerge_Click reads. The merge first rejects identical
 * numbers, orders that are not status "0", missing orders and orders of different users. It then
 * merges each product line of the from-order into the to-order and writes the combined charges to
 * the to-order. Finally it clears the inputs and records an admin log entry.
 */
using System;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Control;
using BrineRio.Entity;
using System.Web;
using BrineRio.Web.UI;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Resources;
//
namespace BrineRio.Admin
{
	/// <summary>
	/// Order_Order_Merge算侧
	/// </summary>
	public partial class Order_Order_Merge : AdminPage
	{
        #region 页面加载函数
        /// <summary>
        /// Page_Load事件
        /// </summary>
		protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                InitPage();
            }
        }

        private void InitPage()
        { 
            // All three dropdowns start with only the PleaseSelect item, since no user has been
            // chosen yet.
            utils.BindSelect(ddlUserList, new DataView(), Resources.Resource.PleaseSelect, "", "", "");
            utils.BindSelect(ddlToOrder, new DataView(), Resources.Resource.PleaseSelect, "", "", "");
            utils.BindSelect(ddlFromOrder, new DataView(), Resources.Resource.PleaseSelect, "", "", "");
        }
        #endregion

         #region 按钮处理
        protected void ddlToOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking the placeholder, whose value is "", leaves the text box unchanged, so a
            // typed order number survives.
            if (ddlToOrder.SelectedValue != "")
                txtToOrder.Text = ddlToOrder.SelectedValue;
        }
        protected void ddlFromOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlFromOrder.SelectedValue != "")
                txtFromOrder.Text = ddlFromOrder.SelectedValue;
             
        }
        protected void btnMerge_Click(object sender, EventArgs e)
        {

            string toOrder = utils.CheckStr(txtToOrder.Text.Trim());
            string fromOrder = utils.CheckStr(txtFromOrder.Text.Trim());
            string result = "";

            // Checked before any database call; two blank numbers also count as equal.
            if (toOrder == fromOrder)
            {
                this.lblShowResult.Visible = true;
                this.lblShowResult.Text = Resource.ToOrderIsSeamToFromOrder;
                return;
            }

            DataTable normalOrder = DatabaseProvider.GetInstance().GetOrderByNumber(toOrder);
            DataTable pkgOrder = DatabaseProvider.GetInstance().GetOrderByNumber(fromOrder);

            // The status check runs only when both orders were found; missing orders are reported
            // further down.
            if (null != normalOrder && null != pkgOrder)
            {
                if (normalOrder.Rows.Count > 0 && pkgOrder.Rows.Count > 0)
                {
                    var validMsg=string.Empty;
                    if (Convert.ToString(normalOrder.Rows[0]["StatusID"]) != "0")
                    {
                        validMsg = "订单：" + toOrder +" 不是未付款订单 不能合并";
                    }
                    if (Convert.ToString(pkgOrder.Rows[0]["StatusID"]) != "0")
                    {
                        // If both orders are not unpaid, this message overwrites the first, so
                        // only the from-order is named.
                        validMsg = " 订单："+ fromOrder +" 不是未付款订单 不能合并";
                    }
                    if (!string.IsNullOrEmpty(validMsg))
                    {
                        utils.JsAlert(validMsg);
                        return;
                    }
                }
            }

            // Messages are chosen in this order: to-order missing, then from-order missing, then
            // different UserName values.
            if (null == normalOrder || normalOrder.Rows.Count == 0)
                result = Resource.ToOrderIsNotExist;
            else if (null == pkgOrder || pkgOrder.Rows.Count == 0)
                result = Resource.FromOrderIsNotExist;
            else if (normalOrder.Rows[0]["UserName"].ToString() != pkgOrder.Rows[0]["UserName"].ToString())
            {
                result = Resource.ToOrderIsDiffUserToFromOrder;
            }

            if (result != "")
            {
                this.lblShowResult.Text = result;
                return;
            }
            // Clears any earlier message before the merge proceeds.
            this.lblShowResult.Text = "";

            //合并商品
            DataTable dtfordProduct = DatabaseProvider.GetInstance().GetOrderProduct(fromOrder);
            // Each product line of the from-order is handled on its own, in the order
            // GetOrderProduct returns them.
            for (int i = 0; i < dtfordProduct.Rows.Count; i++)
            {
                string fromProPropertys = dtfordProduct.Rows[i]["PropertysID"].ToString();//属性 
                string IsChangeSale = dtfordProduct.Rows[i]["IsChangeSale"].ToString();//是否特价 
                string IsFitting = dtfordProduct.Rows[i]["IsFitting"].ToString();//是否配件 
                string fromProID = dtfordProduct.Rows[i]["ProductID"].ToString();//商品ID
                // int.Parse throws if Count is empty or not an integer.
                int count = int.Parse(dtfordProduct.Rows[i]["Count"].ToString());//数量

                // Looks for a line in the to-order with the same product, properties,
                // special-price flag and fitting flag; a non-empty id means such a line exists.
                string toOrderId = DatabaseProvider.GetInstance().CheckOrderProductExist(fromProPropertys, IsChangeSale,
                    IsFitting, fromProID, "", toOrder);

                if (null != toOrderId && toOrderId != "")//商品存在
                {
                    // A matching line uses the overload that takes all matching keys and the
                    // count.
                    DatabaseProvider.GetInstance().MergeOrderProduct(fromProID, fromProPropertys, IsChangeSale,
                        IsFitting, "", toOrder, fromOrder, count);
                }
                else
                {
                    // With no matching line, the shorter overload is called with only the product
                    // id and both order numbers.
                    DatabaseProvider.GetInstance().MergeOrderProduct(fromProID, toOrder, fromOrder);
                }

            }

            // InvoicePrice and PriceModify come from the from-order alone; Fee,
            // ProductPackagePrice, NewProductPrice and GreetingCardPrice are summed across both
            // orders, e.g. fees 10 and 5 give 15.
            decimal pkgInvoicePrice = decimal.Parse(pkgOrder.Rows[0]["InvoicePrice"].ToString());//发票
            string f1 = normalOrder.Rows[0]["Fee"].ToString();
            string f2 = pkgOrder.Rows[0]["Fee"].ToString();
            decimal pkgFee = decimal.Parse(f1) + decimal.Parse(f2); //配送费用
            string pkgPrice1 = normalOrder.Rows[0]["ProductPackagePrice"].ToString();
            string pkgPrice2 = pkgOrder.Rows[0]["ProductPackagePrice"].ToString();
            decimal pkgPackagePrice = decimal.Parse(pkgPrice1) + decimal.Parse(pkgPrice2);//包装费
            decimal pkgDiyPrice = decimal.Parse(pkgOrder.Rows[0]["PriceModify"].ToString());//手工修改金额
            string price1 = normalOrder.Rows[0]["NewProductPrice"].ToString();
            string price2 = pkgOrder.Rows[0]["NewProductPrice"].ToString();
            decimal pkgNewProductPrice = decimal.Parse(price1) + decimal.Parse(price2);
            string pkgInfoCardPrice1 = normalOrder.Rows[0]["GreetingCardPrice"].ToString();
            string pkgInfoCardPrice2 = pkgOrder.Rows[0]["GreetingCardPrice"].ToString();
            decimal pkgInfoCardPrice = decimal.Parse(pkgInfoCardPrice1) + decimal.Parse(pkgInfoCardPrice2);//增值服务-信息卡
            // Read after the product loop, so the total reflects the to-order's lines once merged.
            decimal unipayPrice = decimal.Parse(DatabaseProvider.GetInstance().GetOrderProductTotalPrice(toOrder));
              
            // Both order numbers are passed along with the computed amounts.
            DatabaseProvider.GetInstance().UpdateToOrder(pkgDiyPrice, unipayPrice,
             pkgNewProductPrice, pkgInvoicePrice, pkgFee,
             pkgPackagePrice, pkgInfoCardPrice, toOrder, fromOrder);

            lblShowResult.Text = Resource.MergeOrderSuccess;
            this.txtToOrder.Text = "";
            this.txtFromOrder.Text = "";
            // Index 0 is the PleaseSelect item, so both dropdowns return to the placeholder.
            this.ddlFromOrder.SelectedIndex = 0;
            this.ddlToOrder.SelectedIndex = 0;

            // The log entry records the to-order number in braces.
            base.RecordAdminLog("Merge", "Number={" + toOrder + "}");
        }
        protected void ddlUserList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Loads the selected user's unpaid orders.
            DataView dtable = DatabaseProvider.GetInstance().GetNonPayOrderByUserName(this.ddlUserList.SelectedValue).DefaultView;

            for (int i = 0; i < dtable.Table.Rows.Count; i++)
            { 
                // Rewrites ReceiveName in the loaded table to "user---number---receiver", e.g.
                // "u1---1001---r1", as display text for both dropdowns.
                dtable.Table.Rows[i]["ReceiveName"] = dtable.Table.Rows[i]["UserName"].ToString() +
                "---" + dtable.Table.Rows[i]["Number"].ToString() + "---" + dtable.Table.Rows[i]["ReceiveName"].ToString();
            }
             
            // Both dropdowns share the same view, so either order can be chosen from the same
            // list.
            utils.BindSelect(ddlToOrder, dtable, Resources.Resource.PleaseSelect, "", "ReceiveName", "Number");
            utils.BindSelect(ddlFromOrder, dtable, Resources.Resource.PleaseSelect, "", "ReceiveName", "Number");
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string searchStr = utils.CheckStr(this.txtSearchName.Text);
            DataView dtable = DatabaseProvider.GetInstance().GetUserSearch(searchStr, "").DefaultView;
            // The user dropdown is bound with the "name" column for both of its fields.
            utils.BindSelect(ddlUserList, dtable, Resources.Resource.PleaseSelect, "", "name", "name");
        }
        #endregion


        #region 页面对象

        /// <summary>
        /// These control fields are declared here in the code-behind.
        /// </summary>
        protected HtmlHead Head1;
        protected Label lblAdd;
        protected Label lblSearch;
        protected TextBox txtSearchName;
        protected Button btnSearch;
        protected HelpCtrl HelpCtrl2;
        protected Label lblSelectUser;
        protected DropDownList ddlUserList;
        protected HelpCtrl HelpCtrl1;
        protected Label lblToOrder;
        protected TextBox txtToOrder;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected DropDownList ddlToOrder;
        protected Label lblFromOrder;
        protected TextBox txtFromOrder;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected DropDownList ddlFromOrder;
        protected Button btnMerge;
        protected Label lblShowResult;
        protected System.Web.UI.UserControl PageBottom1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        /// <summary>
        /// 包装控制器＋全局对象
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        #endregion

	}
}
