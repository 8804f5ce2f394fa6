/*
 * Lets a logged-in member pay one of their own pending orders from the balance of their
 * stored-value card. On every request, Page_Load runs BindData. BindData loads the order named by
 * the "number" request value and sends the user back to the order page unless the order is theirs
 * and has StatusID "0". It then fills the labels with the order number, the total and the member's
 * card number. The submit handler reads those labels and checks the card password, lock flag and
 * available balance. On success it debits the card, logs the payment, marks the order "1" and
 * sends optional SMS and email notices.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BrineRio.Data;
using BrineRio.Common;
using BrineRio.EmailSend;
using BrineRio.MobleSend;

namespace BrineRio.NewMember
{
    public class User_UserCard_Payment : BrineRio.Web.UI.MemberPage
    {
        /// <summary>
        /// Set in BindData to the order page address for this order, and public so it can be read
        /// outside the class.
        /// </summary>
        public string strBackUrl;

        protected Label lblOrderNumber;
        protected Label lblTotalPrice;
        protected Label lblUserCard;
        protected TextBox txtPassword;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected Button btnSubmit;
        /// <summary>
        /// The Text of this label and of lblNoUser, lblMiss, lblCardNoFull and lblIsLock serves as
        /// the message text for the script alerts raised in btnSubmit_Click.
        /// </summary>
        protected Label lblSuccess;
        protected Label lblNoUser;
        protected Label lblMiss;
        protected Label lblCardNoFull;
        protected Label lblIsLock;

        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on postbacks too, so the labels are refilled from the database before
            // btnSubmit_Click reads them. An order that is already paid redirects away before the
            // click is handled.
            BindData();
        }

        /// <summary>
        /// 加载要支付的订单表
        /// </summary>
        private void BindData()
        {
            string orderNumber = utils.BrineRioRequest("number");
            string orderPrice = string.Empty;
            DataTable dtOrderGoods = DatabaseProvider.GetInstance().GetOrderByNumber(orderNumber);
            // Only an order with StatusID "0" can be paid here. A successful payment sets it to
            // "1", so reopening the page for the same order redirects to the order page.
            if (!IsOwnOrder(dtOrderGoods) || dtOrderGoods.Rows[0]["StatusID"].ToString() != "0") Response.Redirect("User_UserOrder_Operate.aspx?OrderNumber=" + orderNumber);
            orderPrice = dtOrderGoods.Rows[0]["Price"].ToString();
            strBackUrl = "User_UserOrder_Operate.aspx?OrderNumber=" + orderNumber;
            this.lblOrderNumber.Text = orderNumber;
            this.lblTotalPrice.Text = orderPrice;

            // Looks the card up by its owner, passing -1 and an empty number. Only the first row's
            // number is shown, and with no card the label keeps whatever text it already had.
            DataTable dtUserCard = DatabaseProvider.GetInstance().GetUserCardSearch(-1, "", base.LoginID);
            if(dtUserCard!=null && dtUserCard.Rows.Count>0)
            {
                DataRow dr = dtUserCard.Rows[0];
                this.lblUserCard.Text = dr["Number"].ToString();
            }
        }

        /// <summary>
        /// 确认付款
        /// 1、判断是否该绑定正确。
        /// 2、生成交易单。
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件参数</param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string DummyPrice = "0";              //初始化账户余额。
            string FrozenPrice = "0";             //初始化冻结金额
            string OrderNumber = this.lblOrderNumber.Text;
            string UserCardNumber = this.lblUserCard.Text;
            string UserCardPrice = this.lblTotalPrice.Text;

            // Here the card is searched by its number instead of its owner, and the stored
            // password is decoded before being compared with the typed one.
            DataTable dtUserCardPassword = DatabaseProvider.GetInstance().GetUserCardSearch(-1, this.lblUserCard.Text,"");
            dtUserCardPassword = utils.DeCodeCardPassword(dtUserCardPassword);
            if(dtUserCardPassword == null || dtUserCardPassword.Rows.Count <= 0)
            {
                utils.JsAlert(transJsContent(this.lblNoUser.Text));
                return;
            }
            if (dtUserCardPassword.Rows[0]["Password"].ToString() != this.txtPassword.Text)
            {
                utils.JsAlert(transJsContent(this.lblMiss.Text));
                return;
            }
            else if (dtUserCardPassword.Rows[0]["IsLock"].ToString() == "1")
            {
                // A locked card gets its message and nothing is charged, even when the password
                // matched.
                utils.JsAlert(transJsContent(this.lblIsLock.Text));
            }
            else
            {
                DataTable dtUser = DatabaseProvider.GetInstance().GetUserByName(base.LoginID);
                if (dtUser.Rows.Count != 0)
                {
                    // Without a user row the frozen amount stays "0", so the whole card balance
                    // counts as available.
                    FrozenPrice = dtUser.Rows[0]["FrozenDeposit"].ToString();             //冻结金额。
                }

                // With CardPrise 500 and FrozenDeposit 120, orders up to 380 pass the check below,
                // while 380.01 falls to the insufficient-funds alert.
                DummyPrice = dtUserCardPassword.Rows[0]["CardPrise"].ToString();          //卡片余额。
                //订单金额 <= 卡片余额 - 冻结金额
                if (decimal.Parse(this.lblTotalPrice.Text) <= (decimal.Parse(DummyPrice) - decimal.Parse(FrozenPrice)))
                {

                    // Debits the card by the displayed order total and records the payment against
                    // the order and member. It then marks the order paid with status "1".
                    DatabaseProvider.GetInstance().UpdateUserCardInfo(UserCardNumber, UserCardPrice);
                    DatabaseProvider.GetInstance().InsertUserCardLog(UserCardNumber, UserCardPrice, OrderNumber, this.LoginID);
                    DatabaseProvider.GetInstance().UpdateOrderState(OrderNumber, "1", "");        // 设置订单状态

                    #region 订单支付成功，发送短信通知给客户

                    // SMS errors are caught and dropped, so a failed notice never blocks the
                    // success alert that follows.
                    try
                    {
                        // The notice with key "5" is sent only when its IsOk flag is "1". The
                        // array passes the member, that key, the template text and the order
                        // number.
                        DataTable dtIndexgetIsOk = DatabaseProvider.GetInstance().GetIndexgetIsOk("5");
                        if (dtIndexgetIsOk != null && dtIndexgetIsOk.Rows.Count > 0)
                        {
                            if (dtIndexgetIsOk.Rows[0]["IsOk"].ToString() == "1")
                            {
                                IMobleSend mobleSend = MobleSend.MobleSend.GetInstance("Order");

                                string[] IdsArray = new string[4];
                                IdsArray[0] = base.LoginID;
                                IdsArray[1] = "5";
                                IdsArray[2] = dtIndexgetIsOk.Rows[0]["InfoCont"].ToString();
                                IdsArray[3] = OrderNumber;

                                mobleSend.ProcessMobleContent(IdsArray);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                    #endregion

                    #region 发送充值支付成功邮件

                    // The email with key "12" goes out only when its IsAct flag is "1", built from
                    // the order number and key with the default mail settings.
                    DataTable dtMailContent = DatabaseProvider.GetInstance().GetEmailContentSearch("12");
                    string checkResult = string.Empty;
                    if (dtMailContent != null && dtMailContent.Rows.Count > 0)
                    {
                        if (dtMailContent.Rows[0]["IsAct"].ToString() == "1")
                        {
                            ISendProvider sendProvider = MailSend.GetInstance("Order");
                            string[] array = new string[2];
                            array[0] = OrderNumber;
                            array[1] = "12";
                            checkResult = sendProvider.ProcessMailContent(array, DatabaseProvider.GetInstance().GetEmailConfigDefault());
                        }
                    }

                    #endregion

                    // Both outcomes show an alert and then send the browser back to the order page
                    // for this order.
                    utils.JsAlert(transJsContent(this.lblSuccess.Text), "User_UserOrder_Operate.aspx?OrderNumber=" + this.lblOrderNumber.Text);
                }
                else
                {
                    utils.JsAlert(transJsContent(this.lblCardNoFull.Text), "User_UserOrder_Operate.aspx?OrderNumber=" + this.lblOrderNumber.Text);
                }
            }
        }

        protected void btnRedirect_Click(object sender, EventArgs e)
        {
            // Leaves without paying, returning to the same order page used by the other exits.
            Response.Redirect("User_UserOrder_Operate.aspx?OrderNumber=" + this.lblOrderNumber.Text);
        }

        /// <summary>
        /// Typed accessor that casts the request context's profile to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        /// <summary>
        /// Exposes the HttpApplication serving the current request.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
    }
}
