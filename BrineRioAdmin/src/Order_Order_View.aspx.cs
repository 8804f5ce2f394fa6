/*
 * Backs the admin order detail page. On first load it reads the order number from the request, and
 * DataView fills every label, the product grid and the status radio list from the order row. It
 * then optionally opens an invoice panel or a refund panel. Between postbacks the order number
 * travels in the CheckedIDS hidden field, the loaded status in OldOrderStatus, and the invoice and
 * refund numbers in ViewState. The status-change handler writes the new status, runs side effects
 * chosen by the target status, logs the change and calls DataView again. LockThisPage then enables
 * or disables status options and buttons to match the status.
 */
using System;
using System.Data;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;

using System.IO;

using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;
using Resources;
using BrineRio.EmailSend;
using BrineRio.Web.UI;


namespace BrineRio.Admin
{
    public partial class Order_Order_View : AdminPage
    {
        /// <summary>
        /// Holds the order number for the current request only. Page_Load sets it from the request
        /// on first load and from CheckedIDS on postbacks, so every handler can rely on it being
        /// set before it runs.
        /// </summary>
        string OrderNumber = "";
        DataTable RefundOrderTable = null;
        /// <summary>
        /// InvoiceOrderTable and OrderTable are filled by DataView and read by the InitDisplay
        /// methods. They hold data only within one request, so DataView must run before those
        /// methods.
        /// </summary>
        DataTable InvoiceOrderTable = null;
        DataTable OrderTable = null;

        /// <summary>
        /// Kept in ViewState so the invoice number survives postbacks for the refund handlers. It
        /// returns an empty string when nothing has been stored yet.
        /// </summary>
        protected string InvoiceOrderNumber
        {
            get { return ViewState["_InvoiceOrderNumber"] == null ? string.Empty : (string)ViewState["_InvoiceOrderNumber"]; }
            set { ViewState["_InvoiceOrderNumber"] = value; }
        }

        /// <summary>
        /// Kept in ViewState like InvoiceOrderNumber, and it likewise returns an empty string when
        /// unset.
        /// </summary>
        protected string RefundOrderNumber
        {
            get { return ViewState["_RefundOrderNumber"] == null ? string.Empty : (string)ViewState["_RefundOrderNumber"]; }
            set { ViewState["_RefundOrderNumber"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Disables response caching, so reloading after a status change shows the current
            // state rather than a cached page.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            if (!IsPostBack)
            {
                // The optional ivid and rfid query values decide whether the invoice panel or the
                // refund panel is opened below.
                string ivID = Request.QueryString["ivid"];
                string rfID = Request.QueryString["rfid"];

                if (!string.IsNullOrEmpty(ivID))
                {
                    // Single quotes are stripped from the invoice number before it is stored; the
                    // refund number below is treated the same way.
                    InvoiceOrderNumber = ivID.Replace("'", "");
                }

                if (!string.IsNullOrEmpty(rfID))
                {
                    RefundOrderNumber = rfID.Replace("'", "");
                }

                // The page needs an id value; without one, Request returns null and the Replace
                // call throws. Request["id"] is looked up in the query string, form, cookies and
                // server variables.
                OrderNumber = this.Page.Request["id"].Replace("'", "");

                // Stores the order number in a hidden field, because instance fields are lost
                // between requests and the postback branch below reads it back from there.
                CheckedIDS.Value = OrderNumber;

                //商品的显示
                DataView();

                // InvoiceOrderNumber may already have been replaced inside DataView by the number
                // found in the database. The length check therefore tests the stored value, not
                // the raw query value.
                if (!string.IsNullOrEmpty(ivID) && InvoiceOrderNumber.Length > 0)
                {
                    // Swaps the print and normal status panels for the invoice view. If both ivid
                    // and rfid are present, both the invoice and refund panels end up visible.
                    panelPrint.Visible = false;
                    panelOrderStatusView.Visible = false;
                    panelInvoiceOrderStatusModify.Visible = true;

                    InitDisplayInvoiceOrder();
                }

                if (!string.IsNullOrEmpty(rfID) && RefundOrderNumber.Length > 0)
                {
                    panelPrint.Visible = false;
                    panelOrderStatusView.Visible = false;
                    panelRefundOrderStatusModify.Visible = true;

                    InitDisplayRefundOrder();
                }

            }
            else
            {
                // On postback the order number is restored from the hidden field, trimmed, and
                // used by every event handler.
                OrderNumber = CheckedIDS.Value.Trim();
            }
        }


        private void InitDisplayInvoiceOrder()
        {
            // Mirrors the order's delivery, receiver, contact, payment and fee labels into the
            // invoice panel. These are the texts DataView already computed, so they are not
            // encoded a second time.
            lblDisplayInvoiceOrderNumber.Text = InvoiceOrderNumber;

            lblDisplayOrderNumber.Text = OrderNumber;

            lblDisplayDelivery.Text = lblDelivery.Text;
            lblDisplayReceiveName.Text = lblReceiveName.Text;
            lblDisplayReceiveAddress.Text = lblReceiveAddress.Text;
            lblDisplayReceivePostCode.Text = lblReceivePostCode.Text;
            lblDisplaySendTel.Text = lblSendTel.Text;
            lblDisplaySendMobile.Text = lblSendMobile.Text;
            lblDisplayPayment.Text = lblPayment.Text;
            lblDisplayFee.Text = lblFee.Text;

            if (OrderTable != null && OrderTable.Rows.Count > 0)
            {
                // Encoded because Label renders its Text as raw HTML.
                lblDisplayUsername.Text = HttpUtility.HtmlEncode(OrderTable.Rows[0]["UserName"].ToString());
            }

            // Relies on DataView having assigned InvoiceOrderTable, which only happens when the
            // order row was found.
            if (InvoiceOrderTable.Rows.Count > 0)
            {
                // Shows status -4 when the invoice row carries it, and the order's own status
                // otherwise. For example, an invoice StatusID of "-4" with an order status of "3"
                // displays the name of -4; an invoice status of "3" displays the order's status
                // name.
                lblDisplayStatusID.Text = DatabaseProvider.GetInstance().GetOrderStatusByID(InvoiceOrderTable.Rows[0]["StatusID"].ToString() == "-4" ? "-4" : OrderTable.Rows[0]["StatusID"].ToString());
                lblDisplayCreationDate.Text = InvoiceOrderTable.Rows[0]["CreationDate"].ToString();
                lblDisplayTransferOrderNumber.Text = InvoiceOrderTable.Rows[0]["TransferOrderNumber"].ToString();
            }
        }

        private void InitDisplayRefundOrder()
        {
            // Fills the refund panel from the same labels DataView filled. The status text is a
            // fixed string, not read from data.
            lblDisplayRefundInvoiceOrderNumber.Text = RefundOrderNumber;

            lblDisplayRefundOrderNumber.Text = OrderNumber;

            lblDisplayRefundDelivery.Text = lblDelivery.Text;
            lblDisplayRefundReceiveAddress.Text = lblReceiveAddress.Text;
            lblDisplayRefundReceivePostCode.Text = lblReceivePostCode.Text;
            lblDisplayRefundSendTel.Text = lblSendTel.Text;
            lblDisplayRefundSendMobile.Text = lblSendMobile.Text;
            lblDisplayRefundPayment.Text = lblPayment.Text;
            lblDisplayRefundFee.Text = lblFee.Text;

            lblDisplayRefundStatusID.Text = "已退货";

            if (OrderTable != null && OrderTable.Rows.Count > 0)
            {
                lblDisplayRefundUsername.Text = HttpUtility.HtmlEncode(OrderTable.Rows[0]["UserName"].ToString());
            }

            // The refund record is looked up by order number, not by RefundOrderNumber, and only
            // the first row is shown.
            DataTable refundOrderTable = DatabaseProvider.GetInstance().GetRefundOrderByOrderID(OrderNumber);

            if (refundOrderTable.Rows.Count > 0)
            {
                // RefundUserName is user-entered text, so it is HTML-encoded before going into a
                // label.
                lblDisplayRefundReceiveName.Text = HttpUtility.HtmlEncode(refundOrderTable.Rows[0]["RefundUserName"].ToString());
                lblDisplayRefundCreationDate.Text = refundOrderTable.Rows[0]["CreationDate"].ToString();
                lblDisplayRefundTransferOrderNumber.Text = refundOrderTable.Rows[0]["TransferOrderNumber"].ToString();
                lblDisplayRefundReson.Text = refundOrderTable.Rows[0]["RefundDescription"].ToString();
            }
        }

        /// <summary>
        /// 初始化订单状态列表
        /// </summary>
        /// <param name="IsCOD"></param>
        private void InitOrderState(string IsCOD)
        {
            // Rebuilds the radio list from the status table, which is filtered by the
            // cash-on-delivery flag.
            var cblOrderState = this.cblOrderState;
            var orderStates = DatabaseProvider.GetInstance().GetOrderStatesAll(IsCOD);

            ListItem item = null;

            // Clearing first keeps repeated DataView calls in one request, such as after a status
            // change, from appending the statuses twice.
            cblOrderState.Items.Clear();

            foreach (DataRow orderState in orderStates.Rows)
            {
                item = new ListItem();
                item.Text = orderState["Name"].ToString();
                item.Value = orderState["ID"].ToString();
                // Status -3 is listed but cannot be picked by hand.
                if (item.Value == "-3")
                {
                    item.Enabled = false;
                }
                // Any ID below -3 is left out of the list; for example, -4 is skipped while -3 is
                // added in its disabled state. A non-numeric ID makes int.Parse throw.
                if (int.Parse(item.Value) < -3)
                {
                    continue;
                }
                cblOrderState.Items.Add(item);
            }
        }

        /// <summary>
        /// Central loader. It reads the order row and its related rows, fills every display control
        /// and hidden field, and applies the status-based locks. Page_Load calls it, and the status
        /// handler calls it again after writing.
        /// </summary>
        private void DataView()
        {
            int CODS = 0;
            int UsedScoreCount = 0;


            lblNumber.Text = OrderNumber;

            // If no order row comes back, none of the controls below are filled.
            OrderTable = DatabaseProvider.GetInstance().GetOrderByNumber(OrderNumber);
            if (OrderTable != null && OrderTable.Rows.Count > 0)
            {
                CODS = Convert.ToInt32(OrderTable.Rows[0]["IsCOD"]);
                // Records the status as loaded. btnChangeOrderState_Click compares the chosen
                // value against it to detect "no change".
                OldOrderStatus.Value = OrderTable.Rows[0]["StatusID"].ToString();
                InitOrderState(OrderTable.Rows[0]["IsCOD"].ToString());
                cblOrderState.SelectedValue = OrderTable.Rows[0]["StatusID"].ToString();

                // The client-side change hook is attached to every option only when the current
                // status is below 3.
                if (cblOrderState.SelectedItem != null && int.Parse(cblOrderState.SelectedValue) < 3)
                {
                    foreach (ListItem li in cblOrderState.Items)
                    {
                        li.Attributes.Add("onclick", "OnOrderStatusChanged(this)");
                    }
                }

                // Locking runs after the list is filled, because it disables individual list
                // items.
                LockThisPage(CODS, Convert.ToInt32(OrderTable.Rows[0]["StatusID"]), OrderTable.Rows[0]["Payment"].ToString());

                txtAdminRemark.Text = OrderTable.Rows[0]["AdminRemark"].ToString();
                // Once the status is 5, the admin remark button is hidden.
                if (OldOrderStatus.Value == "5")
                {
                    btnChangeAdminRemark.Visible = false;
                }
                if (OrderTable.Rows[0]["StatusID"].ToString() == "-3")//达成协议
                {
                    Label5.Visible = true;
                    txtUserRemark.Visible = true;
                    txtUserRemark.Text = OrderTable.Rows[0]["UserRemark"].ToString();
                }

                // Only the order number filter is set. If any shipping advice exists, its first
                // remark is shown and the add button is hidden.
                DataTable shipAdvice = DatabaseProvider.GetInstance().GetShippingAdviceSearch("", "", OrderNumber, "", "", "", "");
                if (shipAdvice != null && shipAdvice.Rows.Count > 0)
                {
                    btnAddShippingAdvice.Visible = false;
                    lblShippingAdvice.Text = shipAdvice.Rows[0]["Remark"].ToString();
                }
                else
                {
                    lblShippingAdvice.Text = "";
                    btnAddShippingAdvice.Enabled = true;
                }
                // An empty "ba" value is shown as a fixed default text.
                if (OrderTable.Rows[0]["ba"].ToString().Length <= 0)
                {
                    lblBa.Text = "网站";
                }
                else
                {
                    lblBa.Text = OrderTable.Rows[0]["ba"].ToString();
                }

                DataTable Products = DatabaseProvider.GetInstance().GetOrderProduct(OrderNumber);
                foreach (DataRow dr in Products.Rows)
                {
                    // Group-buy rows, where GroupBuyID is not "0", count their Score once. Other
                    // rows count Score × Count. For example, Score 10 with Count 3 adds 30
                    // normally, but only 10 for a group-buy row.
                    if (dr["GroupBuyID"].ToString() == "0")
                    {
                        UsedScoreCount += (Convert.ToInt32(dr["Score"]) * Convert.ToInt32(dr["Count"]));
                    }
                    else
                    {
                        UsedScoreCount += (Convert.ToInt32(dr["Score"]));
                    }

                    //生成单件商品的总价
                    dr["TotalPrice"] = (Convert.ToDecimal(dr["OrderPrice"]) * Convert.ToInt32(dr["Count"]));
                }

                GridViewShow.DataSource = Products.DefaultView;
                GridViewShow.DataBind();

                // Each row's second cell must hold a productImg control. Its URL is passed through
                // gettmpimg with -1, -1 after binding.
                foreach (GridViewRow gr in GridViewShow.Rows)
                {
                    Image imgUrl = (Image)gr.Cells[1].FindControl("productImg");
                    imgUrl.ImageUrl = BrineRio.Common.utils.gettmpimg(imgUrl.ImageUrl, -1, -1);
                }

                // On a first load without ivid, InvoiceOrderNumber is still empty at this point.
                InvoiceOrderTable = DatabaseProvider.GetInstance().GetInvoiceOrderByOrderIDAndInvoiceID(OrderNumber, InvoiceOrderNumber);

                if (InvoiceOrderTable.Rows.Count > 0)
                {
                    // Overwrites the ViewState number with the stored invoice number. Later refund
                    // steps then use the number from the database.
                    InvoiceOrderNumber = InvoiceOrderTable.Rows[0]["InvoiceNumber"].ToString();
                    txtTransferOrderNumber.Text = InvoiceOrderTable.Rows[0]["TransferOrderNumber"].ToString();
                }

                lblReceiveName.Text = HttpUtility.HtmlEncode(OrderTable.Rows[0]["ReceiveName"].ToString());

                // A stored sex of "1" or "2" maps to its resource text; any other value uses
                // Sex_0.
                if (OrderTable.Rows[0]["ReceiveSex"].ToString() == "1")
                    lblReceiveSex.Text = Resources.Resource.Sex_1;
                else if (OrderTable.Rows[0]["ReceiveSex"].ToString() == "2")
                    lblReceiveSex.Text = Resources.Resource.Sex_2;
                else
                    lblReceiveSex.Text = lblReceiveSex.Text = Resources.Resource.Sex_0;


                lblOrderCreatedDate.Text = OrderTable.Rows[0]["Date"].ToString();

                lblSendTel.Text = HttpUtility.HtmlEncode(OrderTable.Rows[0]["ReceiveTel"].ToString());

                lblSendMobile.Text = HttpUtility.HtmlEncode(OrderTable.Rows[0]["ReceiveMobile"].ToString());

                lblSendEmail.Text = HttpUtility.HtmlEncode(OrderTable.Rows[0]["SendEmail"].ToString());

                // 获取用户所在的地区
                string strReceiveArea = "";

                // ReceiveArea is a comma-separated list of area IDs. Empty pieces are skipped, and
                // each ID costs one lookup. For example, "11,1101," yields two lookups whose names
                // are joined with no separator. A non-numeric piece makes int.Parse throw.
                string[] areaIDs = OrderTable.Rows[0]["ReceiveArea"].ToString().Split(new char[] { ',' });

                foreach (string id in areaIDs)
                {

                    if (id.Length > 0)
                    {
                        //根据省市区的id(int)主键得到省市区的名称
                        DataTable at = DatabaseProvider.GetInstance().GetAreaByID(int.Parse(id));

                        if (at.Rows.Count > 0)
                            strReceiveArea += at.Rows[0]["Name"].ToString() + "";
                    }
                }

                lblReceiveArea.Text = strReceiveArea;

                lblReceiveAddress.Text = HttpUtility.HtmlEncode(OrderTable.Rows[0]["ReceiveAddress"].ToString());

                lblReceivePostCode.Text = HttpUtility.HtmlEncode(OrderTable.Rows[0]["ReceivePostCode"].ToString());

                // The stored Delivery value is a DLL name and is turned into a display name here;
                // an unknown name leaves the label empty.
                DataTable tbDelivery = DatabaseProvider.GetInstance().GetDeliveryByDllName(OrderTable.Rows[0]["Delivery"].ToString());
                if (tbDelivery != null && tbDelivery.Rows.Count > 0)
                {
                    lblDelivery.Text = tbDelivery.Rows[0]["Name"].ToString();
                }
                else
                {
                    lblDelivery.Text = "";
                }

                // Amounts are shown with a "￥" prefix. The status-5 notification strips it off
                // lblPrice and lblNewProductPrice again.
                lblFee.Text = "￥" + OrderTable.Rows[0]["Fee"].ToString();

                lblSafePrice.Text = "￥" + OrderTable.Rows[0]["SafePrice"].ToString();

                // Payment is stored as a key and looked up for its display name; a missing row
                // leaves the label empty.
                DataTable tbPayment = DatabaseProvider.GetInstance().GetPaymentByName(OrderTable.Rows[0]["Payment"].ToString());
                if (tbPayment != null && tbPayment.Rows.Count > 0)
                {
                    lblPayment.Text = tbPayment.Rows[0]["Name"].ToString();
                }
                else
                {
                    lblPayment.Text = "";
                }

                lblPaymentPrice.Text = "￥" + OrderTable.Rows[0]["PaymentPrice"].ToString();

                lblScoreTradePrice.Text = "￥" + OrderTable.Rows[0]["ScoreTradePrice"].ToString();

                lblCouponTradePrice.Text = "￥" + OrderTable.Rows[0]["CouponTradePrice"].ToString();

                //-------------------------------添加卡信息的显示------------------------

                DataTable productpackage = DatabaseProvider.GetInstance().GetProductPackageSearch(Convert.ToInt64(OrderTable.Rows[0]["ProductPackageID"]), "");
                // A package ID with no matching row shows the "no package" resource text; the
                // greeting card below is handled the same way.
                if (productpackage != null && productpackage.Rows.Count > 0)
                {
                    lblProductPackage.Text = productpackage.Rows[0]["Name"].ToString();
                }
                else
                {
                    lblProductPackage.Text = Resources.Resource.NoProductPackage;
                }

                lblProductPackagePrice.Text = "￥" + OrderTable.Rows[0]["ProductPackagePrice"].ToString();

                DataTable GreetingCard = DatabaseProvider.GetInstance().GetGreetingCardSearch(Convert.ToInt64(OrderTable.Rows[0]["GreetingCardID"]), "");
                if (GreetingCard != null && GreetingCard.Rows.Count > 0)
                {
                    lblGreetingCard.Text = GreetingCard.Rows[0]["Name"].ToString();
                }
                else
                {
                    lblGreetingCard.Text = Resources.Resource.NoGreetingCard;
                }

                lblGreetingCardPrice.Text = "￥" + OrderTable.Rows[0]["GreetingCardPrice"].ToString();

                txtGreetingCardInfomation.Text = OrderTable.Rows[0]["GreetingCardInfomation"].ToString();

                // 是否需要发票，发票的信息
                if (OrderTable.Rows[0]["IsInvoice"].ToString() == "1")
                {
                    // Only when IsInvoice is "1" are the invoice price and heading filled.
                    lblIsInvoice.Text = Resources.Resource.OrderMustInvoice;
                    lblInvoicePrice.Text = "￥" + OrderTable.Rows[0]["InvoicePrice"].ToString();
                    lblInvoiceHead.Text = OrderTable.Rows[0]["InvoiceHead"].ToString();
                }
                else
                {
                    lblIsInvoice.Text = Resources.Resource.OrderMustNotInvoice;
                    // The invoice block is hidden with CSS rather than Visible, so it is still
                    // rendered to the page.
                    ShowInvoice.Style.Add("display", "none");
                }

                // txtScore holds the order's stored Score. HidOldScore holds the sum computed from
                // the product rows above, so the two can differ.
                txtScore.Value = OrderTable.Rows[0]["Score"].ToString();
                HidOldScore.Value = UsedScoreCount.ToString();
                HidUserName.Value = OrderTable.Rows[0]["UserName"].ToString();
                // Score editing stays enabled only while the status is "0".
                if (OrderTable.Rows[0]["StatusID"].ToString() != "0")
                {
                    jfButton.Enabled = false;
                }

                lblUsedScore.Text = "￥" + OrderTable.Rows[0]["UsedScore"].ToString();


                lblNewProductPrice.Text = "￥" + OrderTable.Rows[0]["NewProductPrice"].ToString();

                lblPrice.Text = "￥" + OrderTable.Rows[0]["Price"].ToString();

                txtRemark.Text = OrderTable.Rows[0]["Remark"].ToString();

                //更新 TheUnionID隐含框值 在 调用 ChangeOrderState 函数里使用
                TheUnionID.Value = OrderTable.Rows[0]["ProviderExtend"].ToString();
                // TheUnionID and TheDate keep these values for the status-5 notification, which
                // runs on a postback after OrderTable has been discarded.
                TheDate.Value = OrderTable.Rows[0]["Date"].ToString();

            }
        }

        /// <summary>
        /// 更改订单状态
        /// </summary>
        protected void btnChangeOrderState_Click(object sender, EventArgs e)
        {
            // Any exception in the whole operation ends in a generic alert. DataView still runs
            // afterwards.
            try
            {
                bool isUseCoupon = false;
                int result = 0;

                // The order number comes from the hidden field written on first load.
                string orderNumbers = CheckedIDS.Value;

                //如果订单的状态没改变,不处理
                if (OldOrderStatus.Value == this.cblOrderState.SelectedValue)
                {
                    // Returning here also skips the DataView reload at the end of the method.
                    utils.JsAlert(Resources.Resource.PleaseSelectOrderStatus);
                    return;
                }


                BaseConfigNode node = null;


                // A positive result means the update succeeded. Zero and the negative codes -1 to
                // -4 each map to their own message below.
                result = DatabaseProvider.GetInstance().UpdateOrderState(orderNumbers, cblOrderState.SelectedValue, txtAdminRemark.Text);

                if (result > 0)
                {
                    // A negative target reads the Cancel mail node. Status 3 reads the Shipments
                    // node. Other targets leave node null, so no order mail is sent for them.
                    if (Convert.ToInt32(cblOrderState.SelectedValue) < 0)
                    {
                        node = DatabaseProvider.GetInstance().ReadMutiNode("WhenOrderOperate/Cancel");
                    }
                    else if (Convert.ToInt32(cblOrderState.SelectedValue) == 3)
                    {
                        // Shipping also creates an invoice order from the entered transfer number,
                        // and its number replaces the one in ViewState.
                        node = DatabaseProvider.GetInstance().ReadMutiNode("WhenOrderOperate/Shipments");

                        // 已发货时，要生成一个发票订单
                        InvoiceOrderNumber = DatabaseProvider.GetInstance().CreateInvoiceOrder(OrderNumber, txtTransferOrderNumber.Text.Trim(), 3);

                        // Re-reads the order to get its payment key and trade number. Quotes in
                        // the order number are doubled inside the SQL literal.
                        DataTable orderTable = DbHelper.ExecuteDataTable("SELECT * FROM Web_Order WHERE Number = '" + OrderNumber.Replace("'", "''") + "'");

                        if (orderTable.Rows.Count > 0)
                        {
                            if (orderTable.Rows[0]["Payment"].ToString() == "Alipay_Standard_Year" || orderTable.Rows[0]["Payment"].ToString() == "Alipay_Standard_YearNew" || orderTable.Rows[0]["Payment"].ToString() == "Alipay_Standard")
                            {
                                // Only these three payment keys trigger the delivery confirmation,
                                // which sends the delivery label text and the transfer number.
                                Alipay_Notify(orderTable.Rows[0]["alipay_trade_no"].ToString(), lblDelivery.Text, txtTransferOrderNumber.Text);
                            }
                        }
                    }
                    else if (Convert.ToInt32(cblOrderState.SelectedValue) == 5)
                    {
                        //更改 TheUnionID 遍历产品并 发送更改信息
                        if (TheUnionID.Value.Length > 0)
                        {
                            #region 发送产品的购买量信息
                            // The config file holds the target URL and the key separated by "$". A
                            // missing file is created holding only "$".
                            string file = Server.MapPath("../config/UnionConfig.config");

                            if (!File.Exists(file))
                            {
                                File.WriteAllText(file, "$", Encoding.UTF8);
                            }

                            string fileData = File.ReadAllText(file, Encoding.UTF8);
                            //防止传输错误的Url
                            string[] Configdata = fileData.Split(new char[] { '$' });

                            // With the default "$" content, part 0 is empty and no request is
                            // sent. A file without "$" makes Configdata[1] throw, and the outer
                            // catch handles that.
                            if (Configdata[0].Trim().Length > 0)
                            {
                            // The query carries the key, union ID, order date, number and both
                            // prices with "￥" removed. For example, "￥99.00" is sent as "99.00".
                            string StrStartRequest = "key=" + Configdata[1] + "&unionid=" + TheUnionID.Value + "&date=" + TheDate.Value + "&number=" + OrderNumber
                                                    + "&price=" + lblPrice.Text.Replace("￥", "") + "&newprice=" + lblNewProductPrice.Text.Replace("￥", "");
                            // The code value is utils.MD5 of the query string before "&code=" is
                            // appended.
                            string StrTheUrl = Configdata[0] + "?" + StrStartRequest + "&code=" + utils.MD5(StrStartRequest);

                            WebRequest wReq = WebRequest.Create(StrTheUrl);
                            wReq.Credentials = CredentialCache.DefaultCredentials;
                            // The call only has to complete; the response body is not read.
                            HttpWebResponse wResp = (HttpWebResponse)wReq.GetResponse();
                            }
                            #endregion
                        }

                        // Gifts and virtual cards are sent for every order that reaches status 5,
                        // whether or not it has a union ID.
                        CreateActivityPresent(OrderNumber);
                        SendVirtualCard(OrderNumber);
                    }


                    if (node != null)
                    {
                        // Mail is sent only when the chosen node's Value is "0".
                        if (node.Value == "0")  //表使用系统默认的配置信息
                        {
                            isUseCoupon = true;
                        }
                    }


                    if (isUseCoupon)
                    {
                        ISendProvider IProvider = MailSend.GetInstance("Order");

                        IProvider.ProcessMailContent(new string[] { orderNumbers, cblOrderState.SelectedValue }, DatabaseProvider.GetInstance().GetEmailConfigDefault());
                    }

                    // The admin log records the order number and the new status.
                    base.RecordAdminLog("Edit", "OrderNumber={" + orderNumbers + "}, NewOrderState={" + cblOrderState.SelectedValue + "}");
                    utils.JsAlert(Resources.Resource.OperateSuccess);

                }
                else
                {


                    switch (result)
                    {
                        case 0:
                            utils.JsAlert(Resources.Resource.ErrMsgChangeOrderStatus_0);
                            break;

                        case -1:
                            utils.JsAlert(Resources.Resource.ErrMsgChangeOrderStatus_1);
                            break;

                        case -2:
                            utils.JsAlert(Resources.Resource.ErrMsgChangeOrderStatus_2);
                            break;

                        case -3:
                            utils.JsAlert(Resources.Resource.ErrMsgChangeOrderStatus_3);
                            break;

                        case -4:
                            utils.JsAlert(Resources.Resource.ErrMsgChangeOrderStatus_4);
                            break;

                        default:
                            utils.JsAlert(Resources.Resource.SystemError);
                            break;
                    }

                }
            }
            catch
            {
                // The same system-error alert covers database, file and network failures.
                utils.JsAlert(Resources.Resource.SystemError);
            }

            // Reloads all controls, so they show the stored state after success or failure.
            DataView();

        }

        #region 支付宝自动确认收货


        /// <summary>
        /// 支付宝自动确认收货功能
        /// </summary>
        /// <param name="TxtTrade_no">支付宝交易号</param>
        /// <param name="TxtLogistics_name">物流公司名称</param>
        /// <param name="TxtInvoice_no">物流发货单号</param>
        private void Alipay_Notify(string TxtTrade_no, string TxtLogistics_name, string TxtInvoice_no)
        {
            //支付宝访问网关地址
            string gateway = "https://www.alipay.com/cooperate/gateway.do?";
            // The service name, signing method, partner, key and charset are fixed per call. The
            // key is only mixed into the signature and is never placed in the URL.
            string service = "send_goods_confirm_by_platform";
            string sign_type = "MD5";
            string key = "YOUR_ALIPAY_KEY";
            string partner = "YOUR_ALIPAY_PARTNER_ID";
            string _input_charset = "UTF-8";


            // The inputs are trimmed, the transport type is fixed, and the built URL is then
            // requested with a 120000 ms (two-minute) timeout.
            string trade_no = TxtTrade_no.Trim();
            string logistics_name = TxtLogistics_name.Trim();
            string invoice_no = TxtInvoice_no.Trim();
            string transport_type = "EXPRESS";

            //拼接请求参数
            string url = CreatUrl(gateway, service, partner, sign_type, trade_no, logistics_name, invoice_no, transport_type, key, _input_charset);
            //发送请求
            Get_Http(url, 120000);

        }
        /// <summary>
        /// 构造请求URL
        /// </summary>
        /// <param name="gateway">支付宝的网关</param>
        /// <param name="service">service 服务类型</param>
        /// <param name="partner">partner 卖家ID</param>
        /// <param name="sign_type">sign_type 加密类型MD5</param>
        /// <param name="trade_no">支付宝交易号</param>
        /// <param name="logistics_name">物流公司名称</param>
        /// <param name="invoice_no">物流发货单号</param>
        /// <param name="transport_type">运输方式，这儿固定是EXPRESS</param>
        /// <param name="key">交易安全校验码</param>
        /// <returns>最后的支付URL</returns>

        public static string CreatUrl(string gateway, string service, string partner, string sign_type, string trade_no, string logistics_name, string invoice_no, string transport_type,string key, string _input_charset)
        {
            // Seven name=value pairs are signed. sign and sign_type are added to the URL only
            // after signing.
            string[] pras = new string[7] { "service=" + service, "partner=" + partner, "trade_no=" + trade_no, "logistics_name=" + logistics_name,
                "invoice_no=" + invoice_no, "transport_type=" + transport_type, "_input_charset=" + _input_charset };
            //冒泡排序按照  字典顺序排列
            string[] sortResult = BubbleSort(pras);
            //组织数据 生成验证码（签名）
            StringBuilder sbInfo = new StringBuilder();
            // Joins the sorted pairs with "&" and no trailing separator. The key is then appended
            // directly with no separator before hashing. For example, the string ends in
            // "...&transport_type=EXPRESS" followed by the key.
            int i = 0;
            for (i = 0; i < sortResult.Length; i++)
            {
                if (i == sortResult.Length - 1)
                {
                    sbInfo.Append(sortResult[i]);
                }
                else
                {
                    sbInfo.Append(sortResult[i] + "&");
                }
            }
            //再加上商家key
            sbInfo.Append(key);
            //进行MD5验证
            string sign = GetMD5(sbInfo.ToString(), _input_charset);

            //拼接url
            char[] key_value = { '=' };//key和value相连的符号
            // The URL carries the same sorted pairs with URL-encoded values, while the signature
            // was computed over the unencoded values.
            StringBuilder urlBuilder = new StringBuilder();
            urlBuilder.Append(gateway);
            for (i = 0; i < sortResult.Length; i++)
            {
                // Split on "=" keeps only the text between the first and second "=", so a value
                // containing "=" is cut at that point in the URL.
                urlBuilder.Append(sortResult[i].Split(key_value)[0] + "=" + System.Web.HttpUtility.UrlEncode(sortResult[i].Split(key_value)[1]) + "&");
            }
            // The URL always ends with sign and sign_type, and the preceding "&" comes from the
            // loop.
            urlBuilder.Append("sign=" + sign + "&sign_type=" + sign_type);
            return urlBuilder.ToString();
        }

        /// <summary>
        /// 获得 URL地址MD5 加密处理后的值
        /// </summary>
        /// <param name="s">要加密的字符串</param>
        /// <param name="_input_charset">编码方式</param>
        /// <returns>加密后的值</returns>
        public static string GetMD5(string s, string _input_charset)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            // The hash is taken over the string's bytes in the given charset, so the same text in
            // another charset gives a different signature.
            byte[] t = md5.ComputeHash(System.Text.Encoding.GetEncoding(_input_charset).GetBytes(s));
            StringBuilder sb = new StringBuilder(32);
            for (int i = 0; i < t.Length; i++)
            {
                // Each byte becomes lowercase hex padded to two digits; for example, 0x0a becomes
                // "0a". The result is always 32 characters.
                sb.Append(t[i].ToString("x").PadLeft(2, '0'));
            }
            return sb.ToString();


        }

        /// <summary>
        /// 冒泡排序,按照字典排序
        /// </summary>
        /// <param name="r">需要待排序的数据</param>
        /// <returns>排序后的数据</returns>
        public static string[] BubbleSort(string[] r)
        {
            int i;
            // Sorts the array in place and returns the same array. Each outer pass bubbles the
            // smallest remaining string down to index i. For example, under ordinal order
            // "_input_charset" sorts before "invoice_no", because '_' (0x5F) comes before
            // lowercase letters.
            for (i = 0; i < r.Length; i++)
            {
                bool exchange = false;

                for (int j = r.Length - 2; j >= i; j--)
                {
                    if (string.CompareOrdinal(r[j + 1], r[j]) < 0)
                    {
                        string temp = r[j + 1];


                        r[j + 1] = r[j];
                        r[j] = temp;
                        exchange = true;
                    }
                }


                // A pass with no swaps means the array is already ordered, so the sort stops
                // early.
                if (!exchange)
                {
                    break;
                }
            }

            return r;


        }
        /// <summary>
        /// 向服务端发送GET请求，并读取返回内容
        /// </summary>
        /// <param name="a_strUrl">Http要处理的页面</param>
        /// <param name="timeout">超时时间</param>
        public void Get_Http(string a_strUrl, int timeout)
        {
            // Every exception is swallowed, so a failed gateway call never interrupts the status
            // change that triggered it.
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(a_strUrl);
                req.Timeout = timeout;
                HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                //接受返回的数据
                Stream stream = response.GetResponseStream();
                // Encoding.Default is the server's system code page, so the gateway's response is
                // decoded with whatever that code page is.
                StreamReader streamReader = new StreamReader(stream, Encoding.Default);//在线的统一编码，还是本地的GB2312,这个得看客户服务器的编码
                StringBuilder sb = new StringBuilder();
                // Lines are joined without line breaks, and the collected text is not used after
                // this method.
                while (streamReader.Peek() != -1)
                {
                    sb.Append(streamReader.ReadLine());
                }
                string _rev_sResponse = sb.ToString();
            }
            catch (Exception) { }
        }

        #endregion


        /// <summary>
        /// 申请退货,显示退货原因
        /// </summary>
        protected void btnRefundOrder_Click(object sender, EventArgs e)
        {
            // Shows the reason panel and pre-fills the fields from the invoice order, found by
            // order number plus the number kept in ViewState.
            panelReason.Visible = true;

            DataTable invoiceOrderTable = DatabaseProvider.GetInstance().GetInvoiceOrderByOrderIDAndInvoiceID(OrderNumber, InvoiceOrderNumber);

            if (invoiceOrderTable.Rows.Count > 0)
            {
                // HtmlDecode reverses the encoding DataView applied to the label, so the text box
                // holds the plain name.
                txtRefundUserName.Text = HttpUtility.HtmlDecode(lblReceiveName.Text);
                txtTransferBackOrderNumber.Text = invoiceOrderTable.Rows[0]["TransferOrderNumber"].ToString();
            }
        }

        /// <summary>
        /// 申请退货
        /// </summary>
        protected void btnRefundOrderSubmit_Click(object sender, EventArgs e)
        {
            string orderNumbers = CheckedIDS.Value;

            // Sets status -4 first. If that fails, no refund record is created.
            int result = DatabaseProvider.GetInstance().UpdateOrderState(orderNumbers, "-4", txtAdminRemark.Text);

            if (result <= 0)
            {
                utils.JsAlert(Resources.Resource.SystemError);
                return;
            }

            // The stored reason is the selected text followed by the description in brackets; for
            // example, "Damaged[box crushed]". The status change has already been written by this
            // point.
            DatabaseProvider.GetInstance().CreateRefundOrder(OrderNumber, txtRefundUserName.Text, txtTransferBackOrderNumber.Text
                                                                , string.Format("{0}[{1}]", ddlReason.SelectedItem.Text, txtRefundDescription.Text));

            // The success alert also sends the browser to the refund order list.
            utils.JsAlert(Resources.Resource.OperateSuccess, "Order_RefundOrder.aspx");
        }

        /// <summary>
        /// 发送虚拟卡
        /// </summary>
        /// <param name="orderNumber"></param>
        private void SendVirtualCard(string orderNumber)
        {
            string username = string.Empty;
            // The order row must exist, because Rows[0] is read directly. Orders with an empty
            // user name get no cards.
            username = DatabaseProvider.GetInstance().GetOrderByNumber(orderNumber).Rows[0]["UserName"].ToString();
            if (username == "")
                return;

            DataTable tb = DatabaseProvider.GetInstance().GetProductByOrderNumber(orderNumber);


            for (int i = 0; i < tb.Rows.Count; i++)
            {
                // Sends one card per unit ordered; for example, a count of 3 sends three cards.
                // Each card is marked sold (IsSold = 1) before the next iteration looks up an
                // unsold card.
                for (int k = 0; k < int.Parse(tb.Rows[i]["count"].ToString()); k++)
                {
                    //发送虚拟卡
                    SendVritualCardByProductID(tb.Rows[i]["ProductID"].ToString(), username, orderNumber);
                }
            }

        }

        private void SendVritualCardByProductID(string id, string username, string ordernumber)
        {
            // A null message means no unsold card was found, and that unit is skipped silently.
            UserMsg msg = GetMsgInfo(id, username, ordernumber);  //获取添加到数据库中的信息站内信息
            if (msg != null)
            {
                // The order of steps is: mark the card sold, store the in-site message, then mail
                // it. The card row ID doubles as the message ID.
                DatabaseProvider.GetInstance().UpdateVirtualCardStatus(GetVirtualInfo(ordernumber, msg.ID.ToString()));
                DatabaseProvider.GetInstance().InsertUserMsg(msg);
                ISendProvider IProvider = MailSend.GetInstance("VirtualCard");
                IProvider.ProcessMailContent(new string[] { msg.ID.ToString(), "10" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());
            }
        }

        private VirtualCard GetVirtualInfo(string ordernumber, string vid)
        {
            // Builds the sold-state update for one card, stamped with the order number and the
            // current time.
            VirtualCard v = new VirtualCard();
            v.ID = int.Parse(vid);
            v.OrderNumber = ordernumber;
            v.IsSold = 1;
            v.SoldDate = DateTime.Now;
            return v;
        }

        private UserMsg GetMsgInfo(string id, string username, string ordernumber)
        {
            // Only the first unsold card for the product is used.
            DataTable tb = DatabaseProvider.GetInstance().GetVirtualCardUnSold(id);
            if (tb.Rows.Count == 0)
            {
                return null;
            }
            // Number and password are decrypted with the key stored on the same card row.
            string privatekey = tb.Rows[0]["privatekey"].ToString();
            string number = DecodeCard(privatekey, tb.Rows[0]["number"].ToString());
            string pwd = DecodeCard(privatekey, tb.Rows[0]["password"].ToString());
            string content = MakeContent(number, pwd);

            UserMsg userMsg = new UserMsg();
            userMsg.Title = "您购买的卡号和密码-单号：" + ordernumber;
            userMsg.Content = content;
            userMsg.SendName = "系统自动";
            userMsg.MsgTo = username;
            // Carries the card row ID rather than a message ID; SendVritualCardByProductID relies
            // on this to mark the right card.
            userMsg.ID = int.Parse(tb.Rows[0]["id"].ToString());   //虚拟卡片表 ID
            return userMsg;

        }

        /// <summary>
        /// 解密卡
        /// </summary>
        /// <param name="SelfKey"></param>
        /// <param name="number"></param>
        private string DecodeCard(string SelfKey, string number)
        {
            // A decryptor is created from each card's own key.
            return EncrpytFactory.CreateInstance(SelfKey).Decrypt(number);
        }
        /// <summary>
        /// 制作信息内容
        /// </summary>
        /// <param name="cardnumber"></param>
        /// <param name="cardpassword"></param>
        /// <returns></returns>
        private string MakeContent(string cardnumber, string cardpassword)
        {
            return "您购买的卡号是：" + cardnumber + "， 您的密码是：" + cardpassword;
        }
        /// <summary>
        /// 批量发送赠品
        /// </summary>
        /// <param name="OrderNumber"></param>
        private void CreateActivityPresent(string OrderNumber)
        {
            string username = "";
            DataTable tbo = DatabaseProvider.GetInstance().GetOrderByNumber(OrderNumber);
            // The order row must exist. An empty user name means no gifts are sent.
            username = tbo.Rows[0]["UserName"].ToString();
            if (username == "")
                return;

            DataTable tb = DatabaseProvider.GetInstance().GetIndexorderactivity(OrderNumber, "");
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                // For each activity linked to the order, the first unassigned coupon of each of
                // the activity's coupon types is given to the user.
                DataTable tc = DatabaseProvider.GetInstance().GetIndexactivitycoupon(tb.Rows[i]["id"].ToString(), "");
                for (int j = 0; j < tc.Rows.Count; j++)
                {
                    DataTable ti = DatabaseProvider.GetInstance().GetIndexusercouponnull(tc.Rows[j]["id"].ToString(), "");
                    if (ti.Rows.Count != 0)
                    {
                        DatabaseProvider.GetInstance().SetCouponToUser(ti.Rows[0]["id"].ToString(), username);
                    }
                }

                // Score is added only when the activity's score is not "0". The note records the
                // activity name and the amount.
                if (tb.Rows[i]["score"].ToString() != "0")
                {
                    DatabaseProvider.GetInstance().AddUserScore(username, tb.Rows[i]["score"].ToString(), "优惠活动赠送", tb.Rows[i]["name"].ToString() + "赠送" + tb.Rows[i]["score"].ToString() + "积分");
                }
            }
        }
        protected void btnChangeAdminRemark_Click(object sender, EventArgs e)
        {
            // Saves the remark only; it neither reloads the page nor writes a log entry.
            DatabaseProvider.GetInstance().UpdateOrderAdminRemark(OrderNumber, txtAdminRemark.Text);
        }
        protected void btnAddShippingAdvice_Click(object sender, EventArgs e)
        {
            // Each navigation button fills the order number into a PageFlow URL template at "{0}".
            Response.Redirect(PageFlow.Order_Order_View_AddShippingAdvicePage.Replace("{0}", OrderNumber));
        }
        protected void btnChangeOrderPrice_OnClick(object sender, EventArgs e)
        {
            Response.Redirect(PageFlow.Order_Order_View_ChangeOrderPricePage.Replace("{0}", OrderNumber));
        }
        protected void btnViewLog_Click(object sender, EventArgs e)
        {
            Response.Redirect(PageFlow.Order_Order_View_ViewLogPage.Replace("{0}", OrderNumber));
        }
        protected void btnPrintOrder_Click(object sender, EventArgs e)
        {
            Response.Redirect(PageFlow.Order_Order_View_PrintPage.Replace("{0}", OrderNumber));
        }
        protected void btnUpdateGreetingCardInformation_Click(object sender, EventArgs e)
        {
            // A positive count means the row was updated, and only then is the change logged.
            int result = DatabaseProvider.GetInstance().UpdateGreetingCardInformation(OrderNumber, txtGreetingCardInfomation.Text);

            if (result > 0)
            {
                base.RecordAdminLog("Edit", "OrderNumber={" + OrderNumber + "}, New GreetingCard Infomation ={" + txtGreetingCardInfomation.Text + "}");
                utils.JsAlert(Resources.Resource.UpdateGettingCardInfoSuccess);
            }
            else
            {
                utils.JsAlert(Resources.Resource.UpdateGettingCardInfoError);
            }
        }
        protected void btnChangeProduct_Click(object sender, EventArgs e)
        {
            Response.Redirect(PageFlow.Order_Order_View_ChangeProductPage.Replace("{0}", OrderNumber));
        }

        protected void btnChangeCart_Click(object sender, EventArgs e)
        {
            Response.Redirect(PageFlow.Order_Order_View_ChangeCartPage.Replace("{0}", OrderNumber));
        }

        private void LockThisPage(int IsCod, int StatusID, string Payment)
        {
            // Statuses -3, -2 and 5 lock the whole form. Statuses 0 to 4 disable earlier list
            // options and some buttons. Status -4 treats the list as if the order were at 3. Any
            // other status, such as -1, leaves everything enabled.
            switch (StatusID)
            {

                case -4:
                    ChangeOrderStatusByOrderID(3);
                    break;
                case -3:
                case -2:
                    cblOrderState.Enabled = false;
                    btnChangeOrderState.Visible = false;
                    txtAdminRemark.Enabled = false;
                    LockButton(true, true);
                    break;
                case 0:
                    ChangeOrderStatusByOrderID(StatusID);
                    LockButton(false, false);

                    // Card-paid orders can only stay at 0 or move to a negative status, because
                    // options 1 to 5 are disabled.
                    if (Payment == "UserCard" || Payment == "ShopCard")
                    {

                        foreach (ListItem li in cblOrderState.Items)
                        {
                            switch (Convert.ToInt32(li.Value))
                            {
                                case 1:
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                    li.Enabled = false;
                                    break;
                            }
                        }
                    }
                    break;
                case 1:
                    ChangeOrderStatusByOrderID(StatusID);
                    // Price and payment edits are locked at statuses 1 and 2. Content edits are
                    // also locked for cash-on-delivery orders.
                    LockButton(true, IsCod == 1 ? true : false);
                    break;

                case 2:
                    ChangeOrderStatusByOrderID(StatusID);
                    LockButton(true, IsCod == 1 ? true : false);
                    break;
                case 3:
                    ChangeOrderStatusByOrderID(StatusID);
                    // At statuses 3 and 4, content edits are locked. Price edits are locked only
                    // for orders that are not cash-on-delivery. Status 3 also offers the refund
                    // button.
                    LockButton(IsCod == 0 ? true : false, true);
                    btnRefundOrder.Visible = true;
                    break;
                case 4:
                    ChangeOrderStatusByOrderID(StatusID);
                    LockButton(IsCod == 0 ? true : false, true);
                    break;

                case 5:
                    cblOrderState.Enabled = false;
                    btnChangeOrderState.Visible = false;
                    txtAdminRemark.Enabled = false;
                    LockButton(true, true);
                    break;

            }
        }

        private void ChangeOrderStatusByOrderID(int StatusID)
        {
            bool NotSelect = false;
            // Walks the list in its bound order and disables each non-negative option that comes
            // before the one matching StatusID. Negative options are never touched. For example,
            // with options 0 to 5 and status 2, options 0 and 1 are disabled.
            foreach (ListItem li in cblOrderState.Items)
            {
                if (Convert.ToInt32(li.Value) >= 0)
                {
                    if (Convert.ToInt32(li.Value) == StatusID)
                    {
                        NotSelect = true;
                    }
                    if (!NotSelect)
                    {
                        li.Enabled = false;
                    }
                }
            }
        }

        private void LockButton(bool IsPayment, bool IsOut)
        {
            // IsPayment hides the price, payment, product and cart buttons.
            if (IsPayment)
            {
                btnChangeOrderPrice.Visible = false;
                btnChangePayMent.Visible = false;
                btnChangeProduct.Visible = false;
                btnChangeCart.Visible = false;
            }
            // IsOut locks the remark and greeting card fields and also hides the product and cart
            // buttons.
            if (IsOut)
            {
                txtRemark.Enabled = false;
                txtGreetingCardInfomation.Enabled = false;
                btnUpdateGreetingCardInformation.Visible = false;
                btnChangeProduct.Visible = false;
                btnChangeCart.Visible = false;
            }
        }


        public bool FormatTrueFalse(string id)
        {
            // Returns true for any trimmed value other than "" and "0"; for example, " 3 " gives
            // true and " 0 " gives false. A null id throws.
            if (id.Trim() != "" && id.Trim() != "0")
                return true;
            else
                return false;
        }
        /// <summary>
        /// 重新设置订单积分
        /// </summary>
        protected void btnChangeScore_Click(object sender, EventArgs e)
        {
            // Writes the raw NumberBox text as the order's Score, with quotes doubled. The page is
            // not reloaded and nothing is logged.
            DbHelper.ExecuteNonQuery("UPDATE Web_Order SET Score='" + (txtScore.Value ?? "").Replace("'", "''") + "' WHERE Number='" + OrderNumber.Replace("'", "''") + "'");
        }

    }
}
