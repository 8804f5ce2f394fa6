/*
 * Lets a member merge one of their unpaid orders into another. On first load, both drop-downs are
 * filled from the same list of the member's non-paid orders. Picking an item only copies its
 * number into the matching text box, and the merge button reads the numbers from those text boxes.
 * Before anything is changed, the merge checks that both orders exist, belong to the member and
 * have StatusID "0". It then moves or merges each product line of the from-order into the
 * to-order, recomputes the to-order's totals and saves them through UpdateToOrder.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Member
{
    /// <summary>
    /// 订单的合并
    /// </summary>
    public partial class User_UserOrder_Merge : MemberPage
    {
        /// <summary>
        /// Casts the request's profile to DefaultProfile; the cast throws InvalidCastException if
        /// the profile is of another type.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #region 页面载入
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                InitPage();
            }
        }

        #region 页面初始化=========================================

        /// <summary>
        /// 绑定两个DropDownList
        /// </summary>
        private void InitPage()
        {
            // The rows are rewritten in place so the display column carries both values, e.g.
            // order 1001 with receiver X becomes "1001---X", while Number stays the value each
            // list item submits.
            DataView dv = DatabaseProvider.GetInstance().GetNonPayOrderByUserName(username).DefaultView;
            for (int i = 0; i < dv.Table.Rows.Count; i++)
            {
                dv.Table.Rows[i]["ReceiveName"] = dv.Table.Rows[i]["Number"].ToString() + "---" + dv.Table.Rows[i]["ReceiveName"].ToString();
            }
            // Both lists share one view, so they always offer the same orders, and the value of
            // every item is the bare order number.
            utils.BindSelect(ddlToOrder, dv, "请选择", "", "ReceiveName", "Number");
            utils.BindSelect(ddlFromOrder, dv, "请选择", "", "ReceiveName", "Number");
        }

        #endregion


        #endregion



        protected void ddlToOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty value leaves the text box untouched, so a number the member typed by hand
            // is kept.
            if (ddlToOrder.SelectedValue != "") txtToOrder.Text = ddlToOrder.SelectedValue;
        }
        protected void ddlFromOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlFromOrder.SelectedValue != "") txtFromOrder.Text = ddlFromOrder.SelectedValue;
        }

        /// <summary>
        /// Returns true only if orderId exactly matches the Number of one of the member's non-paid
        /// orders, so an order of the member that is no longer non-paid also fails; an empty
        /// username always returns false.
        /// </summary>
        private bool IsOwnOrder(string orderId)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetNonPayOrderByUserName(username);
            if (dt == null || username == "") return false;
            foreach (DataRow row in dt.Rows)
            {
                if (row["Number"].ToString() == orderId) return true;
            }
            return false;
        }


        #region 订单的合并
        protected void btnMerge_Click(object sender, EventArgs e)
        {
            // The numbers come from the text boxes, not the lists, so hand-typed numbers go
            // through the same checks below.
            string toOrderId = utils.CheckStr(txtToOrder.Text.Trim());
            string fromOrderId = utils.CheckStr(txtFromOrder.Text.Trim());
            string msgText = "";
            // Runs before any lookup; two empty boxes also land here, because "" equals "".
            if (toOrderId == fromOrderId)
            {
                lblShowResult.Visible = true;
                lblShowResult.Text = "主订单和从订单是同一个订单！";
            }
            else
            {
                DataTable toDT = DatabaseProvider.GetInstance().GetOrderByNumber(toOrderId);
                DataTable fromDT = DatabaseProvider.GetInstance().GetOrderByNumber(fromOrderId);
                // The chain stores only the first failure; an order the member does not own is
                // reported with the same not-found text as a missing one.
                if (toDT == null || toDT.Rows.Count == 0) msgText = "主订单号不存在";
                else if (fromDT == null || fromDT.Rows.Count == 0) msgText = "从订单号不存在";
                else if (!IsOwnOrder(toOrderId)) msgText = "主订单号不存在";
                else if (!IsOwnOrder(fromOrderId)) msgText = "从订单号不存在";

                // The msgText == "" guard ensures both tables have a row before Rows[0] is read;
                // if either order's StatusID is not "0", the method alerts and returns without
                // changing anything.
                if (msgText == "" && (toDT.Rows[0]["StatusID"].ToString() != "0" || fromDT.Rows[0]["StatusID"].ToString() != "0"))
                {
                    utils.JsAlert("只有未处理的订单才可以合并！");
                    return;
                }
                if (msgText != "")
                {
                    lblShowResult.Text = msgText;
                }
                else
                {
                    lblShowResult.Text = "";
                    //查到对应的从订单号里的所有产品
                    DataTable dt = DatabaseProvider.GetInstance().GetOrderProduct(fromOrderId);
                    // For each from-order line, CheckOrderProductExist looks for a to-order line
                    // with the same property, sale flag, fitting flag and product; a non-empty
                    // result uses the overload that takes the count, otherwise the line itself is
                    // moved to the to-order number.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string propertyId = dt.Rows[i]["PropertysID"].ToString();
                        string IsSale = dt.Rows[i]["IsChangeSale"].ToString();
                        string IsFitting = dt.Rows[i]["IsFitting"].ToString();
                        string ProductId = dt.Rows[i]["ProductID"].ToString();
                        // int.Parse throws if Count is not a whole number, which stops the merge
                        // partway through the loop.
                        int num = int.Parse(dt.Rows[i]["Count"].ToString());
                        string exitCheck = DatabaseProvider.GetInstance().CheckOrderProductExist(propertyId, IsSale, IsFitting, ProductId, "", toOrderId);

                        if (exitCheck != "" && exitCheck != null)
                        {
                            DatabaseProvider.GetInstance().MergeOrderProduct(ProductId, propertyId, IsSale, IsFitting, "", toOrderId, fromOrderId, num);
                        }
                        else
                        {
                            //修改从订单的订单号改为主订单号
                            DatabaseProvider.GetInstance().MergeOrderProduct(ProductId, toOrderId, fromOrderId);
                        }
                    }

                    //场景 运费 贺卡 的修改
                    decimal decI = decimal.Parse(fromDT.Rows[0]["InvoicePrice"].ToString());
                    // Fee, package, greeting card and new product prices are summed from both
                    // orders, e.g. fees 10 and 5 give tfee 15, while InvoicePrice and PriceModify
                    // are taken from the from-order alone.
                    string toFee = toDT.Rows[0]["Fee"].ToString();
                    string fromFee = fromDT.Rows[0]["Fee"].ToString();
                    decimal tfee = decimal.Parse(toFee) + decimal.Parse(fromFee);
                    string toBigPackage = toDT.Rows[0]["ProductPackagePrice"].ToString();
                    string fromBigPackage = fromDT.Rows[0]["ProductPackagePrice"].ToString();
                    decimal bigPackage = decimal.Parse(toBigPackage) + decimal.Parse(fromBigPackage);
                    string toGC = toDT.Rows[0]["GreetingCardPrice"].ToString();
                    string fromGC = fromDT.Rows[0]["GreetingCardPrice"].ToString();
                    decimal gc = decimal.Parse(toGC) + decimal.Parse(fromGC);
                    decimal Modify = decimal.Parse(fromDT.Rows[0]["PriceModify"].ToString());
                    string toNewProductPrice = toDT.Rows[0]["NewProductPrice"].ToString();
                    string fromNewProductPrice = fromDT.Rows[0]["NewProductPrice"].ToString();
                    decimal sNewProductPrice = decimal.Parse(toNewProductPrice) + decimal.Parse(fromNewProductPrice);
                    // Must run after the product loop so the total includes the lines just moved
                    // or merged into the to-order.
                    decimal MergePrice = decimal.Parse(DatabaseProvider.GetInstance().GetOrderProductTotalPrice(toOrderId));

                    // Both order numbers are passed, so the update has the from-order's number as
                    // well as the to-order's.
                    DatabaseProvider.GetInstance().UpdateToOrder(Modify, MergePrice, sNewProductPrice, decI, tfee, bigPackage, gc, toOrderId, fromOrderId);
                    lblShowResult.Text = "订单合并成功";
                    // The boxes and both lists are reset so a second click cannot resubmit the
                    // same pair.
                    txtToOrder.Text = "";
                    txtFromOrder.Text = "";
                    ddlFromOrder.SelectedIndex = 0;
                    ddlToOrder.SelectedIndex = 0;
                    utils.JsAlert("合并成功！", "User_UserOrder_Merge.aspx");
                }
            }
        }
        #endregion
    }
}
