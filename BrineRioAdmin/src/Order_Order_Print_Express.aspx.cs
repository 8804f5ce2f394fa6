/*
 * Serves an admin page that prepares an express shipping slip for one order. On first load it
 * fills editable receiver fields and read-only order details from the order record, binds the
 * sender list with the default sender shown, and writes one button per active slip template. Each
 * button reloads the page with the order number, template id and current sender id in the query
 * string. When a template id is present, showPrint hides the order panel and builds ItemContent:
 * the template's content plus an encoded XML block of order and sender values. OrderNumber, sendId
 * and tempId are read from the request on every load before anything else runs.
 */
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
using BrineRio.Entity;
using System.Text.RegularExpressions;

namespace BrineRio.Admin
{
    public partial class Order_Order_Print_Express : System.Web.UI.Page
    {
        //获取订单
        private string OrderNumber = "";
        //获取物流单模版
        private string tempId = "";
        //获取发货人信息
        private string sendId = "";
        /// <summary>
        /// Protected so the page markup can emit it; it stays empty unless showPrint finds a
        /// template, a sender and an order row.
        /// </summary>
        protected string ItemContent = "";
        
        protected void Page_Load(object sender, EventArgs e)
        {
            new BrineRio.Web.UI.AdminPage().IsLogin();
            // The id value must be present, since Replace is called on it directly; quotes are
            // removed, then it is lowercased and "update" removed, so "AB'12" becomes "ab12".
            this.OrderNumber = Request["id"].Replace("'", "").ToLower().Replace("update", "");
            // A missing sendId becomes "0", which later still parses as an int in showPrint.
            this.sendId = Request["sendId"] == null ? "0" : Request["sendId"].ToString();
            // Only an explicitly empty sendId reaches the alert, because a missing one was already
            // set to "0".
            if (sendId.Length <= 0)
            {
                utils.JsAlert("没有发货人信息！");
            }
            if (Request.QueryString["tempId"] != null)
            {
                // An empty tempId skips the print view; showPrint parses this value with
                // int.Parse, so it must be numeric.
                this.tempId = Request["tempId"].Replace("'", "");
                if (tempId.Length > 0)
                {
                    // Runs on postbacks as well, so the print panel stays visible whenever tempId
                    // is in the query string.
                    showPrint();
                }
            }

            // Binding only on the first request keeps posted text box edits and the dropdown
            // selection from being overwritten.
            if (!IsPostBack)
            {
                // initFhData must run before initButton, because the buttons embed hidID.Value,
                // which initFhData sets to the default sender's ID.
                BindData();
                //获取发货人信息
                initFhData();
                //获取物流单类型
                initButton();
            }
        }

        private void BindData()
        {
            // Only the first matching row is used; with no row the controls keep their current
            // values.
            DataTable dt = DatabaseProvider.GetInstance().GetOrderByNumber(this.OrderNumber);
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                this.txtReceiveName.Text = dr["ReceiveName"].ToString();
                this.txtSendTel.Text = dr["ReceiveTel"].ToString();
                this.txtSendMobile.Text = dr["ReceiveMobile"].ToString();
                this.txtSendEmail.Text = dr["SendEmail"].ToString();
                this.txtReceiveAddress.Text = dr["ReceiveAddress"].ToString();
                this.txtReceivePostCode.Text = dr["ReceivePostCode"].ToString();
                this.txtBuilding.Text = dr["Building"].ToString();

                this.lbtSendMobile.Text = dr["SendMobile"].ToString();
                this.lbtSendEmail.Text = dr["SendEmail"].ToString();

                // The order's Delivery value is the key for the delivery lookup; a missing match
                // shows an empty label.
                DataTable dt1 = DatabaseProvider.GetInstance().GetDeliveryByDllName(dr["Delivery"].ToString());
                if (dt1 != null && dt1.Rows.Count > 0)
                {
                    this.lblDelivery.Text = dt1.Rows[0]["Name"].ToString();
                }
                else
                {
                    this.lblDelivery.Text = "";
                }

                // Prefixed with a yen sign, so a Fee of 12.00 shows as "￥12.00".
                this.lblFee.Text = "￥" + dr["Fee"].ToString();


                //绑定支付方式
                DataTable dt2 = DatabaseProvider.GetInstance().GetPaymentByName(dr["Payment"].ToString());
                if (dt2 != null && dt2.Rows.Count > 0)
                {
                    this.lblPayment.Text = dt2.Rows[0]["Name"].ToString();
                }
                else
                {
                    this.lblPayment.Text = "";
                }

                this.lblPaymentPrice.Text = "￥" + dr["PaymentPrice"].ToString();
                this.txtRemark.Text = dr["Remark"].ToString();
            }
        }
        /// <summary>
        /// If there is no default sender, hidID keeps its value, which is empty on the first load,
        /// so the buttons carry an empty sendId and the next request shows the alert.
        /// </summary>
        private void initFhData()
        {
            this.ddlDlyList.DataSource = DatabaseProvider.GetInstance().GetDlyAll();
            ddlDlyList.DataBind();
            DataTable dt = DatabaseProvider.GetInstance().GetDlyDefault();
            if (dt.Rows.Count > 0)
            {
                this.hidID.Value = dt.Rows[0]["ID"].ToString();
                this.lblSendName.Text = dt.Rows[0]["SendName"].ToString();
                this.lblZipCode.Text = dt.Rows[0]["ZipCode"].ToString();
                this.lblMobile.Text = dt.Rows[0]["Mobile"].ToString();
                this.lblPhone.Text = dt.Rows[0]["Phone"].ToString();
                this.lblAddress.Text = dt.Rows[0]["Address"].ToString();
            }
        }

        //物流打印模版
        private void initButton()
        {
            DataTable dt = DatabaseProvider.GetInstance().GetExpressTemplate();
            string str = "";
            // Only rows with isact true get a button.
            foreach (DataRow dr in dt.Rows)
            {
                if (Convert.ToBoolean(dr["isact"]))
                {
                    // For order "ab12", template 3 and sender 5, the button goes to
                    // "?id=ab12&tempid=3&sendId=5"; query keys are matched case-insensitively, so
                    // tempid reaches the tempId check.
                    str += "<input type=\"button\" class=button value=\"" + dr["name"] + "\" onclick=\"location.href='?id="+HttpUtility.UrlEncode(OrderNumber)+"&tempid=" + dr["id"] + "&sendId="+this.hidID.Value+"'\"/>&nbsp;";
                }
            }
            PrintButton.Text = str;
        }

        #region 更改订单收件人信息
        /// <summary>
        /// Saves the receiver fields for the current order, then rebinds so the form shows what was
        /// stored.
        /// </summary>
        protected void UpdateOrderInfo(object sender, EventArgs e)
        {
            int iResult = DatabaseProvider.GetInstance().UpdateOrderBasicInfo(this.OrderNumber, this.GetInfo());
            this.BindData();
        }

        /// <summary>
        /// 获取订单项
        /// </summary>
        /// <returns></returns>
        private Order GetInfo()
        {
            // Only the receiver fields are set; txtSendTel and txtSendMobile supply ReceiveTel and
            // ReceiveMobile.
            Order info = new Order();
            info.ReceiveName = this.txtReceiveName.Text;
            info.ReceiveTel = this.txtSendTel.Text;
            info.ReceiveMobile = this.txtSendMobile.Text;
            info.SendEmail = this.txtSendEmail.Text;
            info.ReceiveAddress = this.txtReceiveAddress.Text;
            info.ReceivePostCode = this.txtReceivePostCode.Text;
            info.Building = this.txtBuilding.Text;
            return info;
        }
        #endregion

        private void showPrint()
        {
            this.OrderPanel.Visible = false;
            this.PrintPanel.Visible = true;

            IDataProvider Core = DatabaseProvider.GetInstance();
            // Parsing and reformatting normalises the id, so "007" is looked up as "7".
            int intID = int.Parse(tempId);
            DataTable tempDT = Core.GetExpressTemplateById(intID.ToString());           //获取物流单信息

            DataTable orderDT = DatabaseProvider.GetInstance().GetOrderByNumber(this.OrderNumber);  //获取订单信息
            DataTable fhDT = DatabaseProvider.GetInstance().GetDlyByID(int.Parse(sendId));          //获取发货人信息
            // If any of the three lookups returns no row, ItemContent stays empty while the print
            // panel is still shown.
            if (fhDT.Rows.Count > 0 && tempDT.Rows.Count > 0)
            {
                if (orderDT.Rows.Count > 0)
                {
                    string tempItem = tempDT.Rows[0]["ItemContent"].ToString();
                    DataRow drOrder = orderDT.Rows[0];
                    DataRow drFh = fhDT.Rows[0];

                    // Captures the text after the first "data=" up to the next '&' or the end; for
                    // "a=1&data=X%253C&b=2" it yields "X%253C".
                    string tempOrderData = System.Text.RegularExpressions.Regex.Match(tempItem, @"data\=([^&]*)").Groups[1].ToString();
                    string orderData = Server.UrlDecode(Server.UrlDecode(tempOrderData));

                    BaseConfig info = DatabaseProvider.GetInstance().ReadBaseConfig();

                    // Puts the template data back double-encoded and renames every "data=" to
                    // "xml=", which frees the data parameter for the order values appended below.
                    this.ItemContent = tempDT.Rows[0]["ItemContent"].ToString().Replace(tempOrderData, Server.UrlEncode(Server.UrlEncode(orderData))).Replace("data=", "xml=");

                    // Several fields are wrapped in CDATA, but order id, price, zip codes and
                    // mobiles are not; area elements are empty, weight is fixed at "0.000", and
                    // the date comes from the server clock. The whole block is encoded twice.
                    this.ItemContent += "&data=" + Server.UrlEncode(Server.UrlEncode(@"<data><order_count>1</order_count><order_id>" + drOrder["Number"].ToString() + 
                       @"</order_id><order_weight>0.000</order_weight><ship_time><![CDATA[任意日期 ]]></ship_time><order_price>" + drOrder["Price"].ToString() + 
                       @"</order_price><ship_name><![CDATA[" + drOrder["ReceiveName"].ToString() + @"]]></ship_name><ship_zip>" + drOrder["ReceivePostCode"].ToString() +
                       @"</ship_zip><ship_addr><![CDATA[" + drOrder["ReceiveAddress"].ToString() + @"]]></ship_addr><ship_mobile>" + drOrder["ReceiveMobile"].ToString() + 
                       @"</ship_mobile><ship_tel><![CDATA[" + drOrder["ReceiveTel"].ToString() + @"]]></ship_tel>" + 
                       @"<order_memo><![CDATA[" + drOrder["Remark"].ToString() + @"]]></order_memo>" +
                       @"<shop_name><![CDATA[" + info.WebName + @"]]></shop_name>" +
                       @"<dly_name><![CDATA[" + drFh["SendName"].ToString() + @"]]></dly_name>" +
                       @"<ship_area_0><![CDATA[]]></ship_area_0>" +
                       @"<ship_area_1><![CDATA[]]></ship_area_1>" +
                       @"<ship_area_2><![CDATA[]]></ship_area_2>" +
                       @"<dly_area_0><![CDATA[]]></dly_area_0>" +
                       @"<dly_area_1><![CDATA[]]></dly_area_1>" +
                       @"<dly_area_2><![CDATA[]]></dly_area_2>" +
                       @"<dly_address><![CDATA[" + drFh["Address"].ToString() + @"]]></dly_address>" +
                       @"<dly_tel><![CDATA[" + drFh["Phone"].ToString() + @"]]></dly_tel>" +
                       @"<dly_mobile>" + drFh["Mobile"].ToString() + @"</dly_mobile>" +
                       @"<dly_zip>" + drFh["ZipCode"].ToString() + @"</dly_zip>" +
                       @"<date_y>" + DateTime.Now.Year + @"</date_y>" +
                       @"<date_m>" + DateTime.Now.Month + @"</date_m>" +
                       @"<date_d>" + DateTime.Now.Day + @"</date_d></data>"));
                    // A single decode of the whole string leaves each parameter value encoded
                    // once.
                    this.ItemContent = Server.UrlDecode(this.ItemContent);
                }
            }
        }

        protected void ddlDlyList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is parsed as a sender ID; if nothing matches, the labels and
            // hidID keep their previous values.
            DataTable dt = DatabaseProvider.GetInstance().GetDlyByID(int.Parse(ddlDlyList.SelectedValue));
            if (dt.Rows.Count > 0)
            {
                this.hidID.Value = dt.Rows[0]["ID"].ToString();
                this.lblSendName.Text = dt.Rows[0]["SendName"].ToString();
                this.lblZipCode.Text = dt.Rows[0]["ZipCode"].ToString();
                this.lblMobile.Text = dt.Rows[0]["Mobile"].ToString();
                this.lblPhone.Text = dt.Rows[0]["Phone"].ToString();
                this.lblAddress.Text = dt.Rows[0]["Address"].ToString();
            }
            // Rebuilds the buttons so their sendId follows the newly selected sender.
            initButton();
        }
    }
}
