using System;
using System.Text.RegularExpressions;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Xml;
using System.Web;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Config.Provider;


using BrineRio.Data;
using BrineRio.Entity;
using System.Web.UI.WebControls;
using System.Web.Profile;

namespace BrineRio.NewMember
{
    public partial class MemberMasterPage : System.Web.UI.MasterPage
    {
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Public so the master markup can print them; each stays null until Page_Load or initPage
        /// assigns it.
        /// </summary>
        public string NonPayCount;
        public string NonSendCount;
        public string SendCount;
        public string InBox;
        public string strPage;
        public string OrderStatus;

        /// <summary>
        /// Read by the CookieLoginID setter, where a non-empty value gives the written cookie a
        /// twenty-year expiry.
        /// </summary>
        protected string isAutoLogin;
        public string m_LanguageType;
        public string copyright;

        protected void Page_Load(object sender, EventArgs e)
        {
            BaseConfig _info = DatabaseProvider.GetInstance().ReadBaseConfig();
            copyright = _info.SiteCopyRight;
            btnSearch.Attributes.Add("onKeyDown", "return  KeyCodeValide()");
            txtSearch.Attributes.Add("onKeyDown", "return  KeyCodeValide()");
            // Captures the first '/'-led run of word characters followed by any one character and
            // 'aspx', e.g. a URL ending /NewMember/User_UserOrder_Manage.aspx?x=1 gives
            // User_UserOrder_Manage.aspx; with no match strPage stays null.
            Regex r = new Regex("/(\\w+.aspx)");
            Match m = r.Match(Request.Url.AbsoluteUri);
            if (m.Success)
            {
                strPage = m.Groups[1].Value;
            }
            // An OrderStatus query value wins; otherwise the order-management page defaults to ALL
            // and every other page gets an empty string.
            OrderStatus = String.Empty;
            if (!string.IsNullOrEmpty(Request.QueryString["OrderStatus"]))
            {
                OrderStatus = Request.QueryString["OrderStatus"];
            }
            else
            {
                if (strPage != null && strPage.Contains("User_UserOrder_Manage"))
                {
                    OrderStatus = "ALL";
                }
            }
            // Response.Redirect(url) ends the response, so initPage only runs for logged-in
            // visitors.
            if (!IsLogin())
            {
                Response.Redirect("../register.aspx");
            }
            initPage(); //显示左边的待支付订单数量
        }

        private void initPage()
        {
            // Order status codes are passed as the strings shown, and each count is a separate
            // database call for the same member.
            NonPayCount = DatabaseProvider.GetInstance().GetOrderCount(LoginID, "0");
            SendCount = DatabaseProvider.GetInstance().GetOrderCount(LoginID, "3");
            InBox = DatabaseProvider.GetInstance().GetIndexmessagecount(LoginID);
        }

        private void BindData()
        {

        }


        /// <summary>
        /// 判断是否登陆
        /// </summary>
        /// <returns></returns>
        public bool IsLogin()
        {
            // Both the raw cookie and the decrypted ID must be non-empty, so a cookie whose
            // decrypted text starts with '|' counts as logged out.
            if (CookieLoginID == "")
            {
                return false;
            }
            else
            {
                return LoginID != "";
            }
        }

        /// <summary>
        /// 获取登陆ID Cookie的值
        /// </summary>
        /// <returns></returns>
        public string CookieLoginID
        {
            get
            {
                // Gives an empty string rather than null when the cookie is absent, which IsLogin
                // and LoginID compare against.
                return HttpContext.Current.Request.Cookies["BrineRioUser"] == null ? "" : HttpContext.Current.Request.Cookies["BrineRioUser"].Value;
            }
            set
            {
                System.String webUrl = String.Empty;
                System.String strPattern = @"http://(?<domain>[^\/]*)";
                //从表单获得域名
                webUrl = System.Web.HttpContext.Current.Request.Url.ToString();
                Regex strRegex = new Regex(strPattern, RegexOptions.IgnoreCase);
                System.Text.RegularExpressions.Match strMatcher = strRegex.Match(webUrl);
                System.String url = strMatcher.Groups["domain"].Value;

                HttpContext.Current.Response.Cookies["BrineRioUser"].Value = value;
                if ((webUrl.ToLower()).IndexOf("http://localhost") == -1 && (webUrl.ToLower()).IndexOf("http://127.0.0.1") == -1)
                {
                    //调用方法，设置cookie支持泛域名
                    HttpContext.Current.Response.Cookies["BrineRioUser"].Domain = url.Replace("www.", "");

                }
                // Without this the cookie has no expiry and lasts only for the browser session.
                if (isAutoLogin.Length > 0)
                    HttpContext.Current.Response.Cookies["BrineRioUser"].Expires = DateTime.Now.AddYears(20);
            }
        }

        /// <summary>
        /// 返回登陆的Id
        /// </summary>
        /// <returns></returns>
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
                    // The decrypted value holds '|'-separated fields and only the first is the
                    // member ID; every read decrypts the cookie again.
                    return DecodeCookie(CookieLoginID).Split('|')[0];
                }
            }
        }





        #region Encodeing cookie value

        #region Decode cookie

        /// <summary>
        /// 解密Cookie值
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string DecodeCookie(string str) {
            // Decrypts with the cipher EncrpytFactory returns for TplPage.CookieKey.
            return EncrpytFactory.CreateInstance(BrineRio.Web.UI.TplPage.CookieKey).Decrypt(str);
        }

        #endregion

        #endregion

        /// <summary>
        /// Search type 'p' goes to list.aspx, 'a' to articlelist.aspx and any other value to
        /// shippingadvice.aspx, each with the trimmed search text as wd.
        /// </summary>
        protected void btnSearch_Click(object sender, ImageClickEventArgs e)
        {
            if (ddlType.SelectedValue == "p")
            {
                Response.Redirect("../list.aspx?wd=" + txtSearch.Text.Trim());
            }
            else if (ddlType.SelectedValue == "a")
            {
                Response.Redirect("../articlelist.aspx?wd=" + txtSearch.Text.Trim());
            }
            else
            {
                Response.Redirect("../shippingadvice.aspx?wd=" + txtSearch.Text.Trim());
            }
        }

        /// <summary>
        /// With MultiLang set to '1' the page is rendered into a StringWriter, translated by
        /// transContent and written straight to Response instead of the given writer.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (BaseConfigInfoProvider.GetRealBaseConfig().MultiLang == "1")
            {
                LanguageType = Language.GetCurrentLanguageType(string.Empty);
                if (LanguageType == string.Empty)
                {
                    LanguageType = LanguageConfigHelper.DefaultLanguage;
                }
                // If both the current and the default language are empty, the page renders
                // untranslated.
                if (LanguageType.Length > 0)
                {
                    StringWriter sw = new StringWriter();
                    HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);
                    base.Render(htmlWriter);
                    htmlWriter.Flush();
                    htmlWriter.Close();
                    string content = sw.ToString();
                    content = this.transContent(content);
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
            string fileName = utils.GetWebPageName();
            string xmlFile = string.Empty;
            // Only 'en' and 'cn', in any case, select a file; any other language leaves xmlFile
            // empty, and the existence check below then throws.
            if (LanguageType.ToLower() == "en")
                xmlFile = "../config/Lang/MembertransferEn.xml";
            else if (LanguageType.ToLower() == "cn")
                xmlFile = "../config/Lang/MembertransferCn.xml";
            if (!File.Exists(Server.MapPath(xmlFile)))
                throw new Exception("XML File Not Exist");
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(Server.MapPath(xmlFile));
            // Picks the page element named like strPage, e.g. User_UserOrder_Manage.aspx, and
            // replaces each child's key text by its value throughout the HTML in document order,
            // so an earlier replacement can change what a later key matches.
            XmlNode xn = xmlDoc.SelectSingleNode("//page[@name='" + strPage + "']");
            if (xn != null)
            {
                foreach (XmlNode node in xn.ChildNodes)
                {
                    // Each child node needs both key and value attributes; a missing one throws
                    // here.
                    string single = node.Attributes["key"].Value;
                    string value = node.Attributes["value"].Value;
                    content = content.Replace(single, value);
                }
            }
            return content;
        }

        /// <summary>
        /// Set by Render before transContent reads it; m_LanguageType is its backing field.
        /// </summary>
        public string LanguageType
        {
            get { return m_LanguageType; }
            set { m_LanguageType = value; }
        }
    }
}
