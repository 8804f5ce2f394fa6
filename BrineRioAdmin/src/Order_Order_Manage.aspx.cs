/*
 * Searches and lists orders from the Web_OrderView source, newest first, and offers add, edit,
 * delete and export actions on the checked orders. On the first load the delivery, payment and
 * status lists are filled. The UserName, statusID, Start and End request values are then either
 * copied into the form and run through btnSearch_Click, or, when all are empty, the unfiltered
 * list is shown. btnSearch_Click turns each non-empty field into an AND clause of a WHERE string
 * passed to BindPageData. Adding an order first writes a new order and an empty cart into cookies,
 * then redirects.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;
using Resources;
using System.Collections.Generic;

namespace BrineRio.Admin
{
    /// <summary>
    ///订单管理
    /// </summary>
    public partial class Order_Order_Manage : AdminPage
    {
        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string Number = utils.BrineRioRequest("UserName").Trim();
                string States = utils.BrineRioRequest("statusID").Trim();
                string Start = utils.BrineRioRequest("Start").Trim();
                string End = utils.BrineRioRequest("End").Trim();

                // The lists are filled before the request values are applied, so ddlStatusID
                // already holds its items when its SelectedValue is set.
                InitDelivery();
                InitPayment();
                InitOrderStates();

                // Any one of the four values is enough to run a search; fields missing from the
                // request stay empty.
                if (Number.Length > 0 || States.Length > 0 || Start.Length > 0 || End.Length > 0)
                {
                    txtUserName.Text = Number;
                    ddlStatusID.SelectedValue = States;
                    txtStart.Text = Start;
                    txtEnd.Text = End;

                    // The handler is called directly with null EventArgs, which it never reads.
                    btnSearch_Click(this, null);
                }
                else
                {
                    DataView();
                }
            }
        }
        #endregion

        #region DataView
        /// <summary>
        /// 数据视图
        /// </summary>
        private void DataView()
        {
            // Binds every order with an empty filter, newest date first; any exception goes to the
            // error page instead.
            try
            {
                String strWhere = string.Empty;
                string columns = "*";
                string orderby = "ORDER BY Date DESC";
                strWhere = "";

                BindPageData(columns, GridViewShow, strWhere, orderby, "Web_OrderView");
            }
            catch (Exception e)
            {
                utils.ShowErrorPage(e);
            }
        }
        #endregion

        #region InitDelivery
        /// <summary>
        /// 初始化物流方式下拉菜单
        /// </summary>
        private void InitDelivery()
        {
            // Any failure, including in the query, is swallowed, leaving the list as far as it
            // got.
            try
            {
                DropDownList objDrop = ddlDelivery;

                DataTable dt = DatabaseProvider.GetInstance().GetDeliveryAll();

                #region 物流方式
                // The first item means all deliveries; its empty value makes btnSearch_Click add
                // no Delivery clause.
                ListItem Item = new ListItem();
                Item.Text = Resources.Resource.DropdownList_ALL;
                Item.Value = "";

                objDrop.Items.Clear();

                objDrop.Items.Add(Item);

                foreach (DataRow dr in dt.Rows)
                {
                    Item = new ListItem();
                    Item.Text = dr["Name"].ToString();
                    // The value is the DllName column, which btnSearch_Click compares with the
                    // view's Delivery column.
                    Item.Value = dr["DllName"].ToString();

                    objDrop.Items.Add(Item);
                }
                #endregion
            }
            catch
            {
            }
        }
        #endregion

        #region InitPayment
        /// <summary>
        /// 初始化支付方式下拉菜单
        /// </summary>
        private void InitPayment()
        {
            try
            {
                DropDownList objDrop = ddlPayment;

                // Same scheme as deliveries: an all item with an empty value, then Name as text
                // and DllName as value, matched against the Payment column.
                DataTable dt = DatabaseProvider.GetInstance().GetPaymentAll();

                #region dt
                ListItem Item = new ListItem();
                Item.Text = Resources.Resource.DropdownList_ALL;
                Item.Value = "";

                objDrop.Items.Clear();
                objDrop.Items.Add(Item);

                foreach (DataRow dr in dt.Rows)
                {
                    Item = new ListItem();
                    Item.Text = dr["Name"].ToString();
                    Item.Value = dr["DllName"].ToString();

                    objDrop.Items.Add(Item);
                }
                #endregion
            }
            catch
            {
            }
        }
        #endregion

        #region InitOrderStates
        private void InitOrderStates()
        {
            try
            {
                DropDownList objDrop = ddlStatusID;

                DataTable dt = DatabaseProvider.GetInstance().GetOrderStatesAll("");

                #region dt
                ListItem Item = new ListItem();
                Item.Text = Resources.Resource.DropdownList_ALL;
                // Status values are parsed as int in btnSearch_Click, so the all item uses -1,
                // which that method treats as no status filter.
                Item.Value = "-1";

                objDrop.Items.Clear();
                objDrop.Items.Add(Item);

                foreach (DataRow dr in dt.Rows)
                {
                    Item = new ListItem();
                    // Arrow characters are stripped from the names, e.g. "→Shipped" is shown as
                    // "Shipped".
                    Item.Text = dr["Name"].ToString().Replace("→", "");
                    Item.Value = dr["ID"].ToString();

                    objDrop.Items.Add(Item);
                }
                #endregion
            }
            catch
            {
            }
        }
        #endregion

        #region btnSearch_Click
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                #region 验证
                // An invalid bound clears its box, shows an alert and returns before the grid is
                // rebound, so the previous results stay on screen.
                if (txtPriceMin.Text.Trim() != "")
                {
                    if (!utils.IsDecimal(txtPriceMin.Text))
                    {
                        txtPriceMin.Text = "";
                        utils.JsAlert(Resources.Resource.MsgErrPriceMinMustNumber);

                        return;
                    }
                }

                if (txtPriceMax.Text.Trim() != "")
                {
                    if (!utils.IsDecimal(txtPriceMax.Text))
                    {
                        txtPriceMax.Text = "";
                        utils.JsAlert(Resources.Resource.MsgErrPriceMaxMustNumber);

                        return;
                    }
                }
                #endregion

                string Number = string.Empty;

                // Single quotes in the order number are doubled, so O'1 becomes O''1 inside the
                // quoted LIKE pattern.
                Number = txtNumber.Text.Trim().Replace("'", "''");

                string strUserName = txtUserName.Text.Trim();
                string strSendName = txtSendName.Text.Trim();
                string strReceiveName = txtReceiveName.Text.Trim();
                string strReceivePostCode = txtReceivePostCode.Text.Trim();
                string strSendMobile = txtSendMobile.Text.Trim();
                string strReceiveTel = txtReceiveTel.Text.Trim();
                string strSendEmail = txtSendEmail.Text.Trim();
                string strStartPrice = txtPriceMin.Text;
                string strEndPrice = txtPriceMax.Text;
                string strDelivery = ddlDelivery.SelectedValue;
                string strPayment = ddlPayment.SelectedValue;

                // A status value that is not an integer makes this conversion throw, and the catch
                // sends it to the error page.
                int StatusID = Convert.ToInt32(ddlStatusID.SelectedValue);

                string BeginDate = txtStart.Text.Trim();
                string EndDate = txtEnd.Text.Trim();

                string strReceiveAddress = txtReceiveAddress.Text.Trim();

                // Starting with "1 = 1" lets every clause begin with AND; with user name abc and
                // status 3 the result is " 1 = 1 AND UserName = 'abc' AND StatusID = 3 ".
                String strWhere = " 1 = 1";

                if (!Number.Length.Equals(0)) strWhere += " AND Number LIKE '%" + Number + "%'";
                if (!strUserName.Length.Equals(0)) strWhere += " AND UserName = '" + utils.CheckStr(strUserName) + "'";
                if (!strSendName.Length.Equals(0)) strWhere += " AND SendName LIKE '%" + utils.CheckStr(strSendName) + "%'";
                if (!strReceiveName.Length.Equals(0)) strWhere += " AND ReceiveName LIKE '%" + utils.CheckStr(strReceiveName) + "%'";
                if (!strReceivePostCode.Length.Equals(0)) strWhere += " AND ReceivePostCode LIKE '%" + utils.CheckStr(strReceivePostCode) + "%'";
                if (!strSendMobile.Length.Equals(0)) strWhere += " AND SendMobile LIKE '%" + utils.CheckStr(strSendMobile) + "%'";
                if (!strReceiveTel.Length.Equals(0)) strWhere += " AND ReceiveTel LIKE '%" + utils.CheckStr(strReceiveTel) + "%'";
                if (!strSendEmail.Length.Equals(0)) strWhere += " AND SendEmail LIKE '%" + utils.CheckStr(strSendEmail) + "%'";
                // Price bounds are inclusive and added without quotes, since both were checked as
                // decimals above.
                if (!strStartPrice.Length.Equals(0)) strWhere += " AND Price >= " + utils.CheckStr(strStartPrice) + " ";
                if (!strEndPrice.Length.Equals(0)) strWhere += " AND Price <= " + utils.CheckStr(strEndPrice) + " ";
                if (!strDelivery.Length.Equals(0)) strWhere += " AND Delivery = '" + utils.CheckStr(strDelivery) + "'";
                if (!strPayment.Length.Equals(0)) strWhere += " AND Payment = '" + utils.CheckStr(strPayment) + "' ";
                if (!StatusID.Equals(-1)) strWhere += " AND StatusID = " + StatusID + " ";

                // DateDiff by day compares calendar days only, so an order on the Start or End day
                // itself matches whatever its time.
                if (!BeginDate.Length.Equals(0)) strWhere += " AND DateDiff(Day, '" + utils.CheckStr(BeginDate) + "', Date)>=0 ";
                if (!EndDate.Length.Equals(0)) strWhere += " AND DateDiff(Day, Date, '" + utils.CheckStr(EndDate) + "')>=0 ";

                if (!strReceiveAddress.Length.Equals(0)) strWhere += " AND ReceiveAddress LIKE '%" + utils.CheckStr(strReceiveAddress) + "%'";

                String orderby = string.Empty;

                string columns = "*";
                string strWhere1 = string.Empty;
                string orderby1 = "ORDER BY Date DESC";

                strWhere1 = strWhere;

                // The grid's view-state page index is reset to 0 before the filtered data is
                // bound.
                GridViewShow.SetViewStatePageIndex(0);

                BindPageData(columns, GridViewShow, strWhere1, orderby1, "Web_OrderView");
            }
            catch (Exception err)
            {
                utils.ShowErrorPage(err);
            }
        }
        #endregion

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Earlier add-order cookies are removed from the response. A new order with a number
            // from GetOrderNumber and an empty cart list are then serialized into the two cookies,
            // which are set before the redirect so the add page receives them.
            Order CookieAdd = new Order();
            List<Cart> CookieAddCart = new List<Cart>();

            if (Request.Cookies[Resource.OrderCookieAdd] != null)
                Response.Cookies.Remove(Resource.OrderCookieAdd);
            if (Request.Cookies[Resource.OrderCookieAddCart] != null)
                Response.Cookies.Remove(Resource.OrderCookieAddCart);

            CookieAdd.Number = DatabaseProvider.GetInstance().GetOrderNumber();

            HttpCookie cAdd = new HttpCookie(Resource.OrderCookieAdd, utils.Serialize(CookieAdd));
            HttpCookie cAddCart = new HttpCookie(Resource.OrderCookieAddCart, utils.Serialize(CookieAddCart));

            Response.SetCookie(cAdd);
            Response.SetCookie(cAddCart);

            Response.Redirect(PageFlow.Order_Order_Manage_AddPage);
        }

        #region btnEdit_Click
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            string OrderNumber = CheckedIDS.Value;

            // The checked value replaces {0} in the edit page address.
            Response.Redirect(PageFlow.Order_Order_Manage_EditPage.Replace("{0}", OrderNumber));
        }
        #endregion

        #region btnDel_Click
        protected void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                string OrderNumber = CheckedIDS.Value;

                int flag = DatabaseProvider.GetInstance().DeleteOrderByNumber(OrderNumber);

                // A result of zero or less means no order was deleted and shows the message;
                // either way the list is reloaded without any filter.
                if (flag <= 0)
                {
                    utils.JsAlert(Resources.Resource.OnlyDeleteFinishOrCancelOrder);
                }

                DataView();
            }
            catch (Exception err)
            {
                utils.ShowErrorPage(err);
            }
        }
        #endregion

        #region btnOutput_Click
        protected void btnOutput_Click(object sender, EventArgs e)
        {
            // Any exception here is caught and ignored.
            try
            {
                string OrderNumber = CheckedIDS.Value;

                Response.Redirect(PageFlow.Order_Order_Manage_OutputPage.Replace("{0}", OrderNumber));
            }
            catch
            {
            }
        }
        #endregion
    }
}
