/*
 * Shows one order's details to the logged-in member. Page_Load checks login through the encrypted
 * BrineRioUser cookie, reads and quote-escapes OrderNumber, wires a shipping-advice popup, and
 * fills all the labels through InitPage on first load only. It also loads the member's order and
 * message counts. At render time, when the site is multilingual, the page HTML is captured and
 * passed through key/value replacements from a per-language XML file. The entry for this page is
 * found by the file name that Page_Load extracts into strPage.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.IO;

using BrineRio.Config;
using BrineRio.Config.Provider;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Payment;
using BrineRio.Web.UI;
using System.Text.RegularExpressions;

namespace BrineRio.NewMember
{
    /// <summary>
    /// 订单明细
    /// </summary>
    public partial class User_UserOrder_Operate : MemberPage
    {
        /// <summary>
        /// Taken from the query string with single quotes doubled. If it stays empty, InitPage is
        /// skipped and no labels are filled.
        /// </summary>
        private string OrderNumber = "";    //订单编号

        protected string isAutoLogin;

        /// <summary>
        /// Filled on every request from GetOrderCount or GetIndexmessagecount for LoginID.
        /// NonPayCount uses status "0", SendCount status "3", and InBox holds the message count.
        /// </summary>
        public string NonPayCount;
        public string NonSendCount;
        public string SendCount;
        public string InBox;

        /// <summary>
        /// The page's file name, such as "User_UserOrder_Operate.aspx". transContent uses it as the
        /// page key into the translation XML.
        /// </summary>
        public string strPage;
        /// <summary>
        /// Running counter behind the 1-based RowIndex that InitPage writes into each product row.
        /// </summary>
        private int rowCount = 0;

        public string m_LanguageType;

        protected void Page_Load(object sender, EventArgs e)
        {
            //---初始化版权
            BaseConfig baseInfo        = DatabaseProvider.GetInstance().ReadBaseConfig();
            this.copyright             = baseInfo.SiteCopyRight;

            //----得到请求页的名字
            Regex re_split = new Regex(@"/(\w+.aspx)");         //切分正则表达式         
            System.Text.RegularExpressions.Match mt = re_split.Match(Request.Url.AbsoluteUri);
            if (mt.Success)
            {
                strPage = mt.Groups[1].Value;
            }

            // Response.Redirect(string) ends the response, so nothing below runs for a visitor who
            // is not logged in.
            if (!IsLogin()) //如果用户未登陆，直接跳入登陆界面
            {
                Response.Redirect("../register.aspx");
                return;
            }

            if (Request.QueryString["OrderNumber"] != null)
            {
                //订单编号
                OrderNumber = (Request.QueryString["OrderNumber"].ToString() == "") ? "" : Request.QueryString["OrderNumber"].ToString();
                //效验信息                                
                OrderNumber = OrderNumber.Replace("'", "''");
            }

            // Only the first returned row's ID is used for the popup. When the search finds no
            // rows, the button is hidden.
            DataTable dtShippingAdvise = DatabaseProvider.GetInstance().GetShippingAdviceSearch("", "", OrderNumber, "", "", "", "");
            if (dtShippingAdvise != null && dtShippingAdvise.Rows.Count > 0)
            {
                btnViewShippingAdvice.Visible = true;
                btnViewShippingAdvice.Attributes.Add("Onclick", "window.open('User_ShippingAdvice_Operate_Dialog.aspx?id=" + dtShippingAdvise.Rows[0]["ID"].ToString() + "','','Width=500,Height=350')");
            }
            else
            {
                btnViewShippingAdvice.Visible = false;
            }

            // The labels are filled on the first request only; postbacks keep whatever the
            // controls persist.
            if (!Page.IsPostBack)
            {
                if (this.OrderNumber != "")
                {
                    this.InitPage();
                }
            }

            //===========切换语言时同时更改英文语言==============

            this.LanguageType = "en";
            NonPayCount = DatabaseProvider.GetInstance().GetOrderCount(LoginID, "0");
            SendCount = DatabaseProvider.GetInstance().GetOrderCount(LoginID, "3");
            InBox = DatabaseProvider.GetInstance().GetIndexmessagecount(LoginID);

        } //End Page_Load

        /// <summary>
        /// 初始化页面信息
        /// </summary>
        private void InitPage()
        {
            DataTable orderInfo = null;
            DataTable dtOrderProduct = null;
            DataRow orderRow = null;

            //获取用户明细
            string statusid = "";
            string isCOD = "";
            string payMent = "";
            string price = "";
            this.lblNumber.Text = HttpUtility.HtmlEncode(this.OrderNumber);

            // The number is passed already wrapped in single quotes. Nothing is shown unless
            // IsOwnOrder accepts the returned table.
            orderInfo = DatabaseProvider.GetInstance().GetOrderByNumber("'" + this.OrderNumber + "'");
            if (IsOwnOrder(orderInfo))
            {
                orderRow = orderInfo.Rows[0];
                statusid = orderRow["StatusID"].ToString();
                isCOD = orderRow["IsCOD"].ToString().Trim();
                payMent = orderRow["Payment"].ToString().Trim();
                price = orderRow["Price"].ToString();
                this.lblDate.Text = orderRow["Date"].ToString();

                //获取订单商品相关信息
                dtOrderProduct = DatabaseProvider.GetInstance().GetOrderProduct(this.OrderNumber);

                // Extra column that carries the row number for the product repeater.
                dtOrderProduct.Columns.Add(new DataColumn("RowIndex"));
                decimal totalscore = 0;
                for (int i = 0; i < dtOrderProduct.Rows.Count; i++)
                {
                    //积分=积分*数量
                    totalscore += Convert.ToInt32(dtOrderProduct.Rows[i]["Score"]) * Convert.ToInt32(dtOrderProduct.Rows[i]["count"]);
                    dtOrderProduct.Rows[i]["RowIndex"] = Convert.ToString(++rowCount);
                }
                this.rpProductList.DataSource = dtOrderProduct.DefaultView;
                this.rpProductList.DataBind();
                lblScore.Text = totalscore.ToString();
                this.lblStatusID.Text = DatabaseProvider.GetInstance().GetOrderStatusByID(statusid);
                // This if has no braces, so the whole try/catch is its body. Only non-COD orders
                // with status 0 get the payment HTML. statusid is parsed outside the try, so it
                // must be numeric.
                if(isCOD == "0" && Int32.Parse(statusid) == 0)
                try
                {
                        // Any exception in this block, such as a payment with no rows or a factory
                        // failure, clears Pay's HTML. Controls already made visible before the
                        // failure stay visible.
                        DataTable paydt = DatabaseProvider.GetInstance().GetPaymentByName(payMent);
                        string querystr = paydt.Rows[0]["QueryArray"].ToString();
                        Pay.InnerHtml = BrineRio.Payment.PaymentFactory.GetInstance(payMent).GetPayStr(this.OrderNumber, price, querystr);
                        this.btnChangePayMent.Visible = true;
                        // Opens the payment-change dialog for this order number.
                        this.btnChangePayMent.Attributes.Add("onclick", "window.open('User_SelectPay_Dialog.aspx?OrderNumber=" + this.OrderNumber + "', '', 'Width=600,Height=460,Scrollbars=yes')");
                      
                        Pay.Visible = true;
                    }
                    catch
                    {
                        Pay.InnerHtml = "";
                    }

                 this.lblCouponTradePrice.Text = orderRow["CouponTradePrice"].ToString();
                //收货人信息
                this.lblReceiveName.Text = orderRow["ReceiveName"].ToString();
                this.lblUserName.Text = orderRow["UserName"].ToString();
                // ReceiveSex "1" shows 男, "2" shows 女, and any other value shows 保密.
                if (orderRow["ReceiveSex"].ToString() == "1") this.lblReceiveSex.Text ="男";
                else if (orderRow["ReceiveSex"].ToString() == "2") this.lblReceiveSex.Text = "女";
                else this.lblReceiveSex.Text = "保密";
                this.lblReceiveTel.Text = orderRow["ReceiveTel"].ToString();
                this.lblReceiveMobile.Text = orderRow["ReceiveMobile"].ToString();
                this.lblUserEmail.Text = orderRow["SendEmail"].ToString();
                this.lblReceiveAddress.Text = orderRow["ReceiveAddress"].ToString();
                this.lblReceivePostCode.Text = orderRow["ReceivePostCode"].ToString();
                this.lblBuilding.Text = orderRow["Building"].ToString();
                this.lblUserRemarkInfo.Text = orderRow["Remark"].ToString();
                //送货方式
                DataTable dtDelivery;
                try
                {
                    // Exceptions from the delivery lookup are swallowed, and lblDelivery then
                    // keeps whatever text it already had.
                    dtDelivery = DatabaseProvider.GetInstance().GetDeliveryByDllName(orderRow["Delivery"].ToString());
                    if (dtDelivery != null && dtDelivery.Rows.Count > 0)
                    {
                        this.lblDelivery.Text = dtDelivery.Rows[0]["Name"].ToString();
                    }
                    else
                    {
                        this.lblPayment.Text = "";
                    }
                }
                catch { }

                //付款方式
                this.lblFee.Text = orderRow["Fee"].ToString();
                this.lblDate.Text = orderRow["Date"].ToString();
                DataTable dtPayment = DatabaseProvider.GetInstance().GetPaymentByName(orderRow["Payment"].ToString());
                if (dtPayment != null && dtPayment.Rows.Count > 0)
                {
                    this.lblPayment.Text = dtPayment.Rows[0]["Name"].ToString();
                    // Stores the chosen payment's DllName in a response cookie.
                    System.Web.HttpContext.Current.Response.Cookies["DllName"].Value = dtPayment.Rows[0]["DllName"].ToString();
                }
                else
                {
                    this.lblPayment.Text = "";
                }

                //其它信息
                this.lblProductPackagePrice2.Text = orderRow["ProductPackagePrice"].ToString();
                // Only "1" counts as wanting an invoice; any other value shows 否.
                if (orderRow["IsInvoice"].ToString() == "1")
                {
                    this.lblIsInvoice.Text = "是";
                }
                else
                {
                    this.lblIsInvoice.Text = "否";
                }
                this.lblInvoiceHead.Text = orderRow["InvoiceHead"].ToString();

                this.lblProductPrice.Text = orderRow["NewProductPrice"].ToString();
                this.lblPrice.Text = orderRow["Price"].ToString();
                this.lblPrice1.Text = orderRow["Price"].ToString();
            }
        } //End InitPage

        /// <summary>
        /// Finds where statusid sits in the status order, reading the IsCODOrderID column for COD
        /// orders ("1") and OrderID otherwise. It then builds one ListItem per status. Items at or
        /// before that position are selected and disabled, as are IDs 2–5. ID 4 is enabled again
        /// when statusid is positive and not 4 or 5. For example, if the current status has
        /// position 3, the statuses with positions 1 to 3 come out selected and disabled. A
        /// statusid of −1 builds nothing.
        /// </summary>
        private void InitOrderState(int statusid, string isCOD)
        {
            //得到订单状态信息     
            int presentid = 0;
            DataTable dtOrder = DatabaseProvider.GetInstance().GetOrderStatusIndex(isCOD);
            ListItem newItem = null;
            if (statusid == -1)
            {
            }
            else
            {
                foreach (DataRow dr in dtOrder.Rows)
                {
                    // If no row matches statusid, presentid stays 0, so only statuses at position
                    // 0 or below are pre-selected.
                    if (statusid == Int32.Parse(dr["ID"].ToString()))
                    {
                        if (isCOD == "1") presentid = Int32.Parse(dr["IsCODOrderID"].ToString());
                        else presentid = Int32.Parse(dr["OrderID"].ToString());
                        break;
                    }
                }
                foreach (DataRow dr in dtOrder.Rows)
                {
                    newItem = new ListItem();
                    newItem.Text = dr["Name"].ToString();
                    newItem.Value = dr["ID"].ToString();
                    int curid;
                    if (isCOD == "1") curid = Int32.Parse(dr["IsCODOrderID"].ToString());
                    else curid = Int32.Parse(dr["OrderID"].ToString());
                    if (presentid >= curid)
                    {
                        newItem.Selected = true;
                        newItem.Enabled = false;
                    }
                    if (newItem.Value == "2" || newItem.Value == "3" || newItem.Value == "4" || newItem.Value == "5")//控制状态选择
                    {
                        newItem.Enabled = false;
                    }
                    if (newItem.Value != "-1")
                    {
                        if ((statusid != 0) && (statusid > 0) && (newItem.Value == "4"))
                        {
                            if ((statusid != 4) && (statusid != 5))
                            {
                                newItem.Enabled = true;
                            }
                        }
                    }

                }
            }

        }

        /// <summary>
        /// 判断是否登录
        /// </summary>
        /// <returns>true 　已经登录 false 没有登录</returns>
        public bool IsLogin()
        {
            // Both conditions must hold: the cookie exists, and its decrypted first field is
            // non-empty.
            if (CookieLoginID == "")
            {
                return false;
            }
            else
            {
                return LoginID != "";
            }
        }

        public string CookieLoginID
        {

            set
            {
                string currentUrl = string.Empty;//当前网址
                string RGStr = @"http://(?<domain>[^\/]*)";//匹配域名的正则表达式
                currentUrl = HttpContext.Current.Request.Url.ToString();
                System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(RGStr, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                System.Text.RegularExpressions.Match mch = re.Match(currentUrl);
                string domain = mch.Groups["domain"].Value;//匹配出来的域名

                HttpContext.Current.Response.Cookies["BrineRioUser"].Value = value;
                if (currentUrl.ToLower().IndexOf("http://localhost") == -1 && currentUrl.ToLower().IndexOf("http://127.0.0.1") == -1)
                {
                    HttpContext.Current.Response.Cookies["BrineRioUser"].Domain = domain.Replace("www.", "");
                }
                //若是自动登录，则cookie有效保存时间为20年
                if (isAutoLogin.Length > 0)
                    HttpContext.Current.Response.Cookies["BrineRioUser"].Expires = DateTime.Now.AddYears(20);
            }
            get
            {
                // A missing cookie reads as an empty string, which IsLogin and LoginID treat as
                // not logged in.
                if (HttpContext.Current.Request.Cookies["BrineRioUser"] == null)
                {
                    return "";
                }
                else
                {
                    return HttpContext.Current.Request.Cookies["BrineRioUser"].Value;
                }
            }
        }

        /// <summary>
        /// 登陆帐号
        /// </summary>
        public string LoginID
        {
            get
            {
                if (CookieLoginID == "")
                {
                    return "";
                }
                else
                {
                    // The cookie decrypts to '|'-separated fields, and the login ID is the first
                    // one. For "abc|xyz" the result is "abc".
                    return DecodeCookie(CookieLoginID).Split('|')[0];
                }
            }
        }

        private string DecodeCookie(string str)
        {
            // Decryption uses the key shared with TplPage, so this cookie must have been written
            // with that same key.
            return EncrpytFactory.CreateInstance(BrineRio.Web.UI.TplPage.CookieKey).Decrypt(str);
        }

        /// <summary>
        /// Walks up at most three parent levels from AreaId through HeadID and records each area's
        /// ID in the slot for its Level (1–4). The result is "Id1,Id2,Id3,Id4", with −1 for any
        /// level not reached. For example, a level-3 area 30 under level-2 area 20 under level-1
        /// area 10 (HeadID 0) gives "10,20,30,-1".
        /// </summary>
        private string GetAreaName(int AreaId)
        {
            int Id1 = -1;
            int Id2 = -1;
            int Id3 = -1;
            int Id4 = -1;
            int HeadId = 0;
            DataTable dtarea = DatabaseProvider.GetInstance().GetAreaByID(AreaId);
            if (dtarea != null && dtarea.Rows.Count > 0)
            {
                HeadId = Convert.ToInt32(dtarea.Rows[0]["HeadID"]);
                if (dtarea.Rows[0]["Level"].ToString() == "1")
                {
                    Id1 = Convert.ToInt32(dtarea.Rows[0]["ID"]);
                }
                else if (dtarea.Rows[0]["Level"].ToString() == "2")
                {
                    Id2 = Convert.ToInt32(dtarea.Rows[0]["ID"]);
                }
                else if (dtarea.Rows[0]["Level"].ToString() == "3")
                {
                    Id3 = Convert.ToInt32(dtarea.Rows[0]["ID"]);
                }
                else if (dtarea.Rows[0]["Level"].ToString() == "4")
                {
                    Id4 = Convert.ToInt32(dtarea.Rows[0]["ID"]);
                }
            }
            // Each step up only checks levels lower than the previous step, because a parent sits
            // higher in the hierarchy. A HeadID of 0 stops the walk.
            if (HeadId != 0)
            {
                dtarea = DatabaseProvider.GetInstance().GetAreaByID(HeadId);
                if (dtarea != null && dtarea.Rows.Count > 0)
                {
                    HeadId = Convert.ToInt32(dtarea.Rows[0]["HeadID"]);
                    if (dtarea.Rows[0]["Level"].ToString() == "1")
                    {
                        Id1 = Convert.ToInt32(dtarea.Rows[0]["ID"]);
                    }
                    else if (dtarea.Rows[0]["Level"].ToString() == "2")
                    {
                        Id2 = Convert.ToInt32(dtarea.Rows[0]["ID"]);
                    }
                    else if (dtarea.Rows[0]["Level"].ToString() == "3")
                    {
                        Id3 = Convert.ToInt32(dtarea.Rows[0]["ID"]);
                    }
                }
            }
            if (HeadId != 0)
            {
                dtarea = DatabaseProvider.GetInstance().GetAreaByID(HeadId);
                if (dtarea != null && dtarea.Rows.Count > 0)
                {
                    HeadId = Convert.ToInt32(dtarea.Rows[0]["HeadID"]);
                    if (dtarea.Rows[0]["Level"].ToString() == "1")
                    {
                        Id1 = Convert.ToInt32(dtarea.Rows[0]["ID"]);
                    }
                    else if (dtarea.Rows[0]["Level"].ToString() == "2")
                    {
                        Id2 = Convert.ToInt32(dtarea.Rows[0]["ID"]);
                    }
                }
            }
            if (HeadId != 0)
            {
                dtarea = DatabaseProvider.GetInstance().GetAreaByID(HeadId);
                if (dtarea != null && dtarea.Rows.Count > 0)
                {
                    HeadId = Convert.ToInt32(dtarea.Rows[0]["HeadID"]);
                    if (dtarea.Rows[0]["Level"].ToString() == "1")
                    {
                        Id1 = Convert.ToInt32(dtarea.Rows[0]["ID"]);
                    }
                }
            }
            return (Id1.ToString() + ',' + Id2.ToString() + ',' + Id3.ToString() + ',' + Id4.ToString());
        } //end GetAreaName

        protected void btnSearch_Click(object sender, ImageClickEventArgs e)
        {
            // "p" searches products, "a" searches articles, and any other value searches shipping
            // advice. The trimmed text is appended to the query string as typed.
            if (ddlType.SelectedValue == "p")
            {
                Response.Redirect("../list.aspx?wd=" + this.txtSearch.Text.Trim());
            }
            else if (ddlType.SelectedValue == "a")
            {
                Response.Redirect("../articlelist.aspx?wd=" + this.txtSearch.Text.Trim());
            }
            else
            {
                Response.Redirect("../shippingadvice.aspx?wd=" + this.txtSearch.Text.Trim());
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // When MultiLang is "1", the current language is used, falling back to the configured
            // default. If a language results, the page renders into a buffer so its HTML can be
            // translated before it is written out.
            if (BaseConfigInfoProvider.GetRealBaseConfig().MultiLang == "1")
            {
                LanguageType = Language.GetCurrentLanguageType(String.Empty);
                if (LanguageType == String.Empty)
                {
                    LanguageType = LanguageConfigHelper.DefaultLanguage;
                }
                if (LanguageType.Length > 0)
                {

                    StringWriter stringWriter = new StringWriter();
                    HtmlTextWriter hw = new HtmlTextWriter(stringWriter);
                    // The whole control tree renders into the StringWriter here. Nothing reaches
                    // the response until the translated content is written below.
                    base.Render(hw);
                    hw.Flush();
                    hw.Close();

                    string content = stringWriter.ToString();

                    content = transContent(content);

                    Response.Write(content);
                }
                else
                    base.Render(writer);

            }
            else
                base.Render(writer);
        }
        private string transContent(string content)
        {

            string filename = BrineRio.Common.utils.GetWebPageName();
            string path = string.Empty;
            // Only "en" and "cn" choose a file. Any other language leaves path empty.
            if (LanguageType.ToLower() == "en")
                path = @"../config/Lang/MembertransferEn.xml";
            else if (LanguageType.ToLower() == "cn")
                path = @"../config/Lang/MembertransferCn.xml";

            // A missing translation file raises an exception rather than rendering untranslated
            // output.
            if (!File.Exists(Server.MapPath(path)))
                throw new Exception("XML File Not Exist");

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external resources referenced by the XML are not fetched while
            // loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Server.MapPath(path));

            // Looks up the <page> element whose name attribute equals strPage. If none exists, the
            // content is returned unchanged.
            XmlNode xmlNode = xmlDoc.SelectSingleNode("//page[@name='" + strPage + "']");

            if (xmlNode != null)
            {
                foreach (XmlNode xmlChild in xmlNode.ChildNodes)
                {
                    string key = xmlChild.Attributes["key"].Value;
                    string value = xmlChild.Attributes["value"].Value;

                    // Replacements run over the full HTML in document order, so a later key can
                    // match text produced by an earlier value. Each child node must carry both key
                    // and value attributes.
                    content = content.Replace(key, value);

                }
            }

            return content;
        }

        #region
        /// <summary>
        /// Set to "en" in Page_Load and replaced in Render when multilingual output is on.
        /// transContent reads it to choose the translation file.
        /// </summary>
        public string LanguageType
        {
            get { return m_LanguageType; }
            set { m_LanguageType = value; }
        }

        #endregion
    }

}
