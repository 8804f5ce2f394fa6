/*
 * Code-behind for a member page that adds a new delivery address or edits an existing one, then
 * saves it and returns to the address list. Page_Load checks the login cookie and the optional
 * numeric id. On first load it fills the area tree and either loads the stored address (edit mode)
 * or fills in the user's email (add mode). The hidden fields IsEdit and CheckedIDS carry that mode
 * and id across the postback to btnComfirm_Click. Area choices are stored as a comma-separated
 * "province,city,county,level4" id path, which GetAreaName builds and InitPage reads back. When
 * multi-language is on, Render passes the finished HTML through an XML key/value replacement
 * table.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Config.Provider;
using Sample.Web.UI.Compatibility;
using System.Xml;
using System.Text.RegularExpressions;
using BrineRio.Entity;
using BrineRio.Data;
using System.Web.Security;
using BrineRio.Payment;

namespace BrineRio.NewMember
{
    public partial class User_Address_Operate :  BrineRio.Web.UI.MemberPage
    {
        #region 页面构建
        /// <summary>
        /// Only its length is checked in the CookieLoginID setter; a non-empty value gives the
        /// cookie a far-future expiry.
        /// </summary>
        protected string isAutoLogin;
        public string NonPayCount;
        public string NonSendCount;
        public string SendCount;
        public string InBox;
        /// <summary>
        /// Page file name taken from the request URL; transContent uses it to choose the matching
        /// page node in the translation XML.
        /// </summary>
        public string strPage;
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected new HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// 页面加载 
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Regex.Match returns the first "/name.aspx" segment of the URL, e.g.
            // "/NewMember/User_Address_Operate.aspx?id=5" gives "User_Address_Operate.aspx".
            Regex regex = new Regex(@"/(\w+.aspx)");
            Match match = regex.Match(Request.Url.AbsoluteUri);
            if (match.Success)
            {
                strPage = match.Groups[1].Value;
            }
            // Response.Redirect(string) ends the response, so an anonymous visitor never reaches
            // the binding code below.
            if (!IsLogin())
            {
                Response.Redirect("../register.aspx");
            }
            // A missing or empty id is valid (add mode); only a present id that is not an Int32
            // fails.
            bool hasParam = true;
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                if (!utils.IsInt32(Request.QueryString["id"]))
                {
                    hasParam = false;
                }
            }
            if (!hasParam)
            {
                // The lblParam text is passed through the base page's transJsContent before it
                // goes into the script alert.
                utils.JsAlert(base.transJsContent(lblParam.Text));
            }
            else
            {
                //页面绑定 

                if (!IsPostBack)
                {
                    //绑定下拉列表 
                    InitPage();
                    // Binding only when not a postback keeps the user's edits and area choice from
                    // being overwritten when the form is submitted.
                    InitListControl();
                }
                //页面语言 
                this.LanguageType = "en";
            }
        }

        /// <summary>
        /// Any exception is swallowed, so a data failure just leaves the area selector empty.
        /// </summary>
        private void InitListControl()
        {
            try
            {
                //绑定地区 
                DataTable dtArea = DatabaseProvider.GetInstance().GetAreaAll();
                ddlAreaID.TextField = "Name";
                ddlAreaID.ValueField = "ID";
                // ParentField lets the control build a tree from the flat table, with each row
                // linked to its parent through HeadID.
                ddlAreaID.ParentField = "HeadID";
                if (dtArea != null && dtArea.Rows.Count > 0)
                {
                    ddlAreaID.DataSource = dtArea;
                    ddlAreaID.DataBind();
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Fills the order and message counters and sets up edit or add mode; it runs only on the
        /// first request.
        /// </summary>
        private void InitPage()
        {
            NonPayCount = DatabaseProvider.GetInstance().GetOrderCount(LoginID, "0");
            SendCount = DatabaseProvider.GetInstance().GetOrderCount(LoginID, "3");
            InBox = DatabaseProvider.GetInstance().GetIndexmessagecount(LoginID);
            string id = "";
            // IsEdit "" means insert and "0" means update; btnComfirm_Click checks only whether
            // the value is empty.
            IsEdit.Value = "";
            int areaID = 0;
            try
            {
                id = this.Page.Request.QueryString["id"];
                if (!string.IsNullOrEmpty(id) && utils.IsInt32(id))
                {
                    IsEdit.Value = "0";
                    // The lookup takes both the id and the current user's cookie value.
                    DataTable dtUserAddress = DatabaseProvider.GetInstance().GetUserAddressById(Convert.ToInt32(id), CookieLoginIDTemp);
                    if (dtUserAddress != null || dtUserAddress.Rows.Count >= 0)
                    {
                        DataRow dr = dtUserAddress.Rows[0];
                        txtName.Text = dr["Name"].ToString();
                        rblNickName.SelectedValue = dr["NickName"].ToString();
                        txtEmail.Text = dr["Email"].ToString();
                        txtAddress.Text = dr["Address"].ToString();
                        txtPostCode.Text = dr["PostCode"].ToString();
                        txtTel.Text = dr["Tel"].ToString();
                        txtMoblie.Text = dr["Moblie"].ToString();
                        string areas = Convert.ToString(dr["AreaName"]);
                        // AreaName is the path GetAreaName writes; the loop keeps the last id
                        // before the first "-1", e.g. "3,31,310,-1" gives 310 and "3,31,-1,-1"
                        // gives 31.
                        string[] aryAreas = areas.Split(',');
                        foreach (string s in aryAreas)
                        {
                            if (s == "-1")
                            {
                                break;
                            }
                            areaID = Convert.ToInt32(s);
                        }
                    }
                }
                else
                {
                    // Add mode: the email box starts with the account's email as a default.
                    DataTable dt = DatabaseProvider.GetInstance().GetUserByName(username);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        txtEmail.Text = dt.Rows[0]["Email"].ToString();
                    }
                }
            }
            catch
            {
                id = "";
                IsEdit.Value = "";
            }
            // The id goes into a hidden field because the query string is not re-read on postback;
            // it is the row key for UpdateUserAddress.
            CheckedIDS.Value = id;
            // 0 is left when adding or when nothing was parsed.
            ddlAreaID.AreaID = areaID;
        }
        #region 按钮事件
        /// <summary>
        /// 点击确定保存数据
        /// </summary>
        protected void btnComfirm_Click(object sender, EventArgs e)
        {
            // Saves the form as a new row or as an update to the row in CheckedIDS, then returns
            // to the manage page.
            try
            {
                UserAddress userAddress = null;
                userAddress = GetSource();
                if (IsEdit.Value.Length == 0)
                {
                    DatabaseProvider.GetInstance().InsertUserAddress(userAddress);
                }
                else
                {
                    Response.Write(IsEdit.Value);
                    DatabaseProvider.GetInstance().UpdateUserAddress(userAddress, Convert.ToInt32(CheckedIDS.Value));
                }
                Response.Redirect("User_Address_Manage.aspx");
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch
            {
                utils.JsAlert("保存失败，请重试！");
            }
        }
        #endregion

        /// <summary>
        /// Exceptions are swallowed, so a failure part way through returns a partly filled
        /// UserAddress rather than null.
        /// </summary>
        private UserAddress GetSource()
        {
            UserAddress userAddress = new UserAddress();
            try
            {
                userAddress.UserName = base.LoginID;
                userAddress.Name = txtName.Text.Trim();
                userAddress.NickName = rblNickName.SelectedValue;
                userAddress.Email = txtEmail.Text.Trim();
                userAddress.Address = txtAddress.Text.Trim();
                userAddress.PostCode = txtPostCode.Text;
                userAddress.Tel = txtTel.Text;
                userAddress.Moblie = txtMoblie.Text;
                // The selected area id is stored as its full ancestor path, not as the single id.
                userAddress.AreaName = GetAreaName(ddlAreaID.AreaID);
            }
            catch
            {
            }
            return userAddress;
        }

        // @bool IsLogin 是否登陆
        public bool IsLogin()
        {
            if (CookieLoginID == "")
            {
                return false;
            }

            return LoginID != "";
        }


        /// @property CookieLoginID 取得存放在Cookie中的用户名
        /// <summary>
        /// 保存用户登录状态的cookie，其中value是用加密方法加密过的，清空cookie就能成功的退出登录状态。
        /// </summary>
        public string CookieLoginID
        {
            set
            {
                // The setter writes the BrineRioUser response cookie; the getter reads the request
                // cookie and gives "" when it is absent.
                string url = string.Empty;
                string pattern = @"http://(?<domain>[^\/]*)";
                url = HttpContext.Current.Request.Url.ToString();
                Regex r = new Regex(pattern, RegexOptions.IgnoreCase);
                Match m = r.Match(url);
                string domainname = m.Groups["domain"].Value;
                HttpContext.Current.Response.Cookies["BrineRioUser"].Value = value;
                if (url.ToLower().IndexOf("http://localhost") == -1 && url.ToLower().IndexOf("http://127.0.0.1") == -1)
                {
                    HttpContext.Current.Response.Cookies["BrineRioUser"].Domain = domainname.Replace("www.", "");
                }
                if (isAutoLogin.Length > 0) HttpContext.Current.Response.Cookies["BrineRioUser"].Expires = DateTime.Now.AddYears(20);
            }
            get { return HttpContext.Current.Request.Cookies["BrineRioUser"] == null ? "" : HttpContext.Current.Request.Cookies["BrineRioUser"].Value; }
        }

        // @property LoginID 取得保存的登录ID
        /// <summary>
        /// 取得存放在Cookie中的用户名
        /// </summary>
        public string LoginID
        {
            get
            {
                if (CookieLoginID == "")
                {
                    return "";
                }
                // The decrypted cookie holds '|'-separated fields and the first is the login name;
                // e.g. "alice|…" gives "alice".
                return DecodeCookie(CookieLoginID).Split('|')[0];

            }
        }


        //@function DecodeCookie 把取得cookie进行解密
        private string DecodeCookie(string str)
        {
            // Decrypts with the key held in TplPage.CookieKey.
            return BrineRio.Common.EncrpytFactory.CreateInstance(BrineRio.Web.UI.TplPage.CookieKey).Decrypt(str);
        }

        /// <summary>
        /// 获取地区名称
        /// 逗号分割
        /// </summary>
        /// <param name="AreaId"></param>
        /// <returns></returns>
        private string GetAreaName(int AreaId)
        {
            int Provinceid = -1;
            int Cityid = -1;
            int Countyid = -1;
            int areaid4 = -1;

            int headid = 0;
            DataTable dt = DatabaseProvider.GetInstance().GetAreaByID(AreaId);
            if (dt != null && dt.Rows.Count > 0)
            {
                headid = Convert.ToInt32(dt.Rows[0]["HeadID"]);
                if (dt.Rows[0]["Level"].ToString() == "1")
                {
                    Provinceid = Convert.ToInt32(dt.Rows[0]["ID"]);
                }
                else if (dt.Rows[0]["Level"].ToString() == "2")
                {
                    Cityid = Convert.ToInt32(dt.Rows[0]["ID"]);
                }
                else if (dt.Rows[0]["Level"].ToString() == "3")
                {
                    Countyid = Convert.ToInt32(dt.Rows[0]["ID"]);
                }
                else if (dt.Rows[0]["Level"].ToString() == "4")
                {
                    areaid4 = Convert.ToInt32(dt.Rows[0]["ID"]);
                }
            }
            // A HeadID of 0 marks the top of the tree and stops the climb.
            if (headid != 0)
            {
                dt = DatabaseProvider.GetInstance().GetAreaByID(headid);
                if (dt != null && dt.Rows.Count > 0)
                {
                    headid = Convert.ToInt32(dt.Rows[0]["HeadID"]);

                    if (dt.Rows[0]["Level"].ToString() == "1")
                    {
                        Provinceid = Convert.ToInt32(dt.Rows[0]["ID"]);
                    }
                    else if (dt.Rows[0]["Level"].ToString() == "2")
                    {
                        Cityid = Convert.ToInt32(dt.Rows[0]["ID"]);
                    }
                    else if (dt.Rows[0]["Level"].ToString() == "3")
                    {
                        Countyid = Convert.ToInt32(dt.Rows[0]["ID"]);
                    }

                }
            }
            if (headid != 0)
            {
                dt = DatabaseProvider.GetInstance().GetAreaByID(headid);
                if (dt != null && dt.Rows.Count > 0)
                {
                    headid = Convert.ToInt32(dt.Rows[0]["HeadID"]);
                    if (dt.Rows[0]["Level"].ToString() == "1")
                    {
                        Provinceid = Convert.ToInt32(dt.Rows[0]["ID"]);
                    }
                    else if (dt.Rows[0]["Level"].ToString() == "2")
                    {
                        Cityid = Convert.ToInt32(dt.Rows[0]["ID"]);
                    }

                }
            }
            if (headid != 0)
            {
                dt = DatabaseProvider.GetInstance().GetAreaByID(headid);
                if (dt != null && dt.Rows.Count > 0)
                {
                    headid = Convert.ToInt32(dt.Rows[0]["HeadID"]);
                    if (dt.Rows[0]["Level"].ToString() == "1")
                    {
                        Provinceid = Convert.ToInt32(dt.Rows[0]["ID"]);
                    }

                }
            }
            return Provinceid.ToString() + ',' + Cityid.ToString() + ',' + Countyid.ToString() + ',' + areaid4.ToString();

        }
        /// <summary>
        /// 查询商品
        /// </summary>
        protected void btnSearch_Click(object sender, ImageClickEventArgs e)
        {
            // "p" searches products and "a" searches articles; any other value goes to the
            // shipping advice list.
            if (ddlType.SelectedValue == "p")
                Response.Redirect("../list.aspx?wd=" + txtSearch.Text.Trim());
            else if (ddlType.SelectedValue == "a")
                Response.Redirect("../articlelist.aspx?wd=" + txtSearch.Text.Trim());
            else
                Response.Redirect("../shippingadvice.aspx?wd=" + txtSearch.Text.Trim());
        }

        #region 语言翻译
        /// <summary>
        /// 页面渲染之前判断语言转换
        /// </summary>
        /// <param name="writer"></param>
        protected override void Render(HtmlTextWriter writer)
        {
            // When MultiLang is on, the language is worked out again here, replacing the "en" set
            // in Page_Load.
            if (BaseConfigInfoProvider.GetRealBaseConfig().MultiLang == "1")
            {
                LanguageType = Language.GetCurrentLanguageType(string.Empty);
                if (LanguageType == string.Empty)
                {
                    LanguageType = Config.LanguageConfigHelper.DefaultLanguage;

                }
                if (LanguageType.Length > 0)
                {
                    // The page is rendered into a buffer so the whole HTML can be translated
                    // before it is written to the response.
                    StringWriter sw = new StringWriter();
                    HtmlTextWriter htw = new HtmlTextWriter(sw);
                    base.Render(htw);
                    htw.Flush();
                    htw.Close();
                    string str = sw.ToString();
                    str = transContent(str);
                    Response.Write(str);
                }
                else
                    base.Render(writer);
            }
            else
                base.Render(writer);
        }

        /// <summary>
        /// 翻译内容
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private string transContent(string content)
        {
            string webPageName = utils.GetWebPageName();
            string xmlPath = string.Empty;
            // Only "en" and "cn" map to a file; any other language leaves the path empty,
            // File.Exists fails, and the exception is thrown.
            if (LanguageType.ToLower() == "en")
                xmlPath = "../config/Lang/MembertransferEn.xml";
            else if (LanguageType.ToLower() == "cn")
                xmlPath = "../config/Lang/MembertransferCn.xml";
            if (!System.IO.File.Exists(Server.MapPath(xmlPath))) throw new Exception("XML File Not Exist");
            XmlDocument xmlDoc = new XmlDocument();
            // With a null XmlResolver, external entities and DTDs in the file are not fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Server.MapPath(xmlPath));
            // Without a node for the current page, the HTML is returned unchanged.
            XmlNode page = xmlDoc.SelectSingleNode("//page[@name='" + strPage + "']");
            if (page != null)
            {
                foreach (XmlNode node in page.ChildNodes)
                {
                    string strKey = node.Attributes["key"].Value;
                    string strValue = node.Attributes["value"].Value;
                    // Replacements run in document order over the whole HTML, so a later key can
                    // match text produced by an earlier value.
                    content = content.Replace(strKey, strValue);
                }
            }
            return content;
        }
        public string m_LanguageType;
        /// <summary>
        /// 页面语言类型
        /// </summary>
        public string LanguageType
        {
            get
            {
                return m_LanguageType;
            }
            set
            {
                m_LanguageType = value;
            }
        }
        #endregion

    }
}
