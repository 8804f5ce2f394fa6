/*
 * Lets a member pay an unpaid order with a shop card. On load, the order named by the number
 * request value is fetched; if it is not the member's own or its StatusID is not '0', the visitor
 * is sent to the order page. Otherwise the order number and price are shown and the member's cards
 * are bound to a drop-down after their passwords are decrypted. On submit the card is looked up by
 * number, its decrypted password is compared with the one entered and locked cards are rejected.
 * When the card amount covers the order price, the card is updated, a card log is written and the
 * order is set to status '1'.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;

namespace BrineRio.NewMember
{
    public partial class User_ShopCard_Payment : TplPage
    {
        #region 属性
        /// <summary>
        /// Link back to the order's operate page, built in BindData for the markup.
        /// </summary>
        public string strBackUrl;
        #endregion

        #region 页面载入


        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, so the ownership and status check repeats before each button
            // handler.
            BindData();
        }






        #region 绑定数据

        private void BindData()
        {
            string pOrderNum = utils.BrineRioRequest("number");
            string pTotalPrice = string.Empty;
            DataTable oldOrder = DatabaseProvider.GetInstance().GetOrderByNumber(pOrderNum);
            // The redirect ends the response, so the price is only read for the member's own order
            // still in status '0'.
            if (!IsOwnOrder(oldOrder) || oldOrder.Rows[0]["StatusID"].ToString() != "0") Response.Redirect("User_UserOrder_Operate.aspx?OrderNumber=" + pOrderNum);
            pTotalPrice = oldOrder.Rows[0]["Price"].ToString();
            strBackUrl = "User_UserOrder_Operate.aspx?OrderNumber=" + pOrderNum;
            lblOrderNumber.Text = pOrderNum;
            lblTotalPrice.Text = pTotalPrice;

            if (LoginID != "")
            {
                BindUserCardList();
            }
            else
            {
                ddlCardList.Visible = false;
            }
        }

        private void BindUserCardList()
        {
            DataTable dt = DatabaseProvider.GetInstance().GetShopCardSearch(-1, LoginID);
            dt = utils.DeCodeCardPassword(dt);
            // Binds the Number and Password columns of the decrypted card table behind a
            // placeholder prompt.
            utils.BindSelect(ddlCardList, dt.DefaultView, "-请选择您的购物卡-", "", "Number", "Password", "");
        }

        #endregion 

        #endregion

        #region 页面事件


        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string cardPrice = "0";
            string orderNumber = lblOrderNumber.Text;
            string cardNumber = txtCardNumber.Text;
            string price = lblTotalPrice.Text;
            // The card is fetched by number alone with an empty password, and the password check
            // is done after decryption.
            DataTable ddD = DatabaseProvider.GetInstance().GetShopCardByNamePass(txtCardNumber.Text, "");

            ddD = utils.DeCodeCardPassword(ddD);
            // An unknown card and a wrong password both show the same lblMiss message.
            if (ddD == null || ddD.Rows.Count <= 0)
            {
                utils.JsAlert(transJsContent(lblMiss.Text));
            }
            else
            {
                if (ddD.Rows[0]["Password"].ToString() != txtPassword.Text)
                {
                    utils.JsAlert(transJsContent(lblMiss.Text));
                }
                else
                {
                    if (ddD.Rows[0]["IsLock"].ToString() == "1")
                    {
                        utils.JsAlert(transJsContent(lblIsLock.Text));
                        return;
                    }
                    //拿到卡的金额 如果够支付
                    cardPrice = ddD.Rows[0]["CardPrise"].ToString();
                    // Example: an order price of 80 against a card amount of 100 pays, while 120
                    // against 100 shows lblCardNoFull; both texts must parse as decimals or Parse
                    // throws.
                    if (decimal.Parse(lblTotalPrice.Text) <= decimal.Parse(cardPrice))
                    {
                        // Three separate calls in this order: the card is updated with the order
                        // price, the card log is written, then the order moves to status '1'.
                        DatabaseProvider.GetInstance().UpdateShopCardInfo(cardNumber, price);
                        //对用户的购物卡进行日志记录
                        DatabaseProvider.GetInstance().InsertShopCardLog(cardNumber, price, orderNumber, LoginID);
                        //修改订单的状态
                        DatabaseProvider.GetInstance().UpdateOrderState(orderNumber, "1", "");
                        utils.JsAlert(transJsContent(lblSuccess.Text), "User_UserOrder_Operate.aspx?OrderNumber=" + lblOrderNumber.Text);
                    }
                    else
                    {
                        utils.JsAlert(transJsContent(lblCardNoFull.Text), "User_UserOrder_Operate.aspx?OrderNumber=" + lblOrderNumber.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Returns to the operate page for the order number shown on this page.
        /// </summary>
        protected void btnRedirect_Click(object sender, EventArgs e)
        {
            Response.Redirect("User_UserOrder_Operate.aspx?OrderNumber=" + lblOrderNumber.Text);
        }


        #endregion

        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        /// <summary>
        /// Same redirect as btnRedirect_Click.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            Response.Redirect("User_UserOrder_Operate.aspx?OrderNumber=" + lblOrderNumber.Text);
        }
    }
}
