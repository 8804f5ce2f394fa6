/*
 * Shows and edits the logged-in member's profile. On the first request, Page_Load sends anonymous
 * visitors to the register page, then fills the area selector, the profile controls, the order and
 * message counts, and the custom registration fields. The custom fields are built as raw HTML rows
 * for a repeater. btnEdit_Click saves the controls through GetSource, and saves the custom fields
 * as a string such as {Name:'value',...} from GetUserFields; BindUserField reads that same string
 * back with a regex. The login comes from the encrypted BrineRioUser cookie. When multi-language
 * is on, Render can swap text using a per-page XML table.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.Xml;

using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Data;

namespace BrineRio.NewMember
{
    public class User_Informaion_Manage : BrineRio.Web.UI.MemberPage
    {
        /// <summary>
        /// Read only by the CookieLoginID setter: a non-empty value gives the cookie a 20-year
        /// expiry.
        /// </summary>
        protected string isAutoLogin;
        /// <summary>
        /// Count of orders with status "0" for the current login, set in InitPage.
        /// </summary>
        public string NonPayCount;
        public string NonSendCount;
        /// <summary>
        /// Count of orders with status "3"; InBox holds the message count from
        /// GetIndexmessagecount.
        /// </summary>
        public string SendCount;
        public string InBox;
        /// <summary>
        /// Page file name taken from the request URL in Page_Load; transContent uses it to pick the
        /// page node in the translation XML.
        /// </summary>
        public string strPage;
        public string m_LanguageType;

        protected Label lblName;
        protected RadioButtonList rblSex;
        protected TextBox txtBirthDay;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator revBirthDay;
        protected TextBox txtIdentityCard;
        protected TextBox txtEmail;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvEmail;
        protected TextBox txtTrueName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvTrueName;
        /// <summary>
        /// Area selector whose rows link to their parent through HeadID; GetSource reads its posted
        /// level dropdowns back.
        /// </summary>
        protected BrineRio.Control.AreaBox ddlAreaID;
        protected TextBox txtAddress;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvAddress;
        protected TextBox txtPostCode;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
        protected TextBox txtTelephone;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator3;
        protected TextBox txtPhone;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator txtPhone1;
        protected TextBox txtQQ;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        /// <summary>
        /// Bound to a table with Name, Value and keyword columns, where Value already holds the
        /// input HTML.
        /// </summary>
        protected Repeater rptUserFields;
        protected Label lblRegDate;
        protected Label lblLoginDate;
        protected Label lblLoginTimes;
        protected Label lblLoginIP;
        protected Button btnEdit;

        protected void Page_Load(object sender, EventArgs e)
        {
            Regex pageRegex = new Regex("/(\\w+.aspx)");
            Match pageMatch = pageRegex.Match(Request.Url.AbsoluteUri);
            if (pageMatch.Success)
            {
                strPage = pageMatch.Groups[1].Value;
            }

            // Response.Redirect(string) ends the response, so code below runs only for a logged-in
            // member.
            if (!IsLogin())
            {
                Response.Redirect("../register.aspx");
            }

            // Loads from the database only on the first request, so a postback keeps the values
            // the member typed for btnEdit_Click.
            if (!IsPostBack)
            {
                InitListControl();
                InitPage();
            }
            // Runs on every request; Render replaces this value when the multi-language setting is
            // "1".
            LanguageType = "en";
        }

        private void InitListControl()
        {
            try
            {
                // The selector is bound only when area rows exist; any exception is swallowed and
                // the page shows an empty selector.
                DataTable dt = DatabaseProvider.GetInstance().GetAreaAll();
                ddlAreaID.TextField = "Name";
                ddlAreaID.ValueField = "ID";
                ddlAreaID.ParentField = "HeadID";
                if (dt != null && dt.Rows.Count > 0)
                {
                    ddlAreaID.DataSource = dt;
                    ((System.Web.UI.Control)ddlAreaID).DataBind();
                }
            }
            catch
            {
            }
        }

        private void InitPage()
        {
            // These count lookups sit outside the try, so a failure here stops the page.
            NonPayCount = DatabaseProvider.GetInstance().GetOrderCount(LoginID, "0");
            SendCount = DatabaseProvider.GetInstance().GetOrderCount(LoginID, "3");
            InBox = DatabaseProvider.GetInstance().GetIndexmessagecount(LoginID);

            try
            {
                // Only the first row matching the login name is used; every column is copied as a
                // string.
                DataTable dt = DatabaseProvider.GetInstance().GetUserByName(base.LoginID);
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    lblName.Text = row["Name"].ToString();
                    txtEmail.Text = row["Email"].ToString();
                    // The stored sex is selected only when it matches a list item, because setting
                    // SelectedValue to a missing value throws.
                    if (rblSex.Items.FindByValue(row["Sex"].ToString()) != null)
                        rblSex.SelectedValue = row["Sex"].ToString();
                    txtBirthDay.Text = row["BirthDay"].ToString();
                    txtIdentityCard.Text = row["IdentityCard"].ToString();
                    txtTrueName.Text = row["TrueName"].ToString();
                    int storedAreaID;
                    // An AreaID that doesn't parse as an integer, such as an empty value, leaves
                    // the selector at its default.
                    if (int.TryParse(row["AreaID"].ToString(), out storedAreaID))
                        ddlAreaID.AreaID = storedAreaID;
                    txtAddress.Text = row["Address"].ToString();
                    txtPostCode.Text = row["PostCode"].ToString();
                    txtTelephone.Text = row["Telephone"].ToString();
                    txtPhone.Text = row["Phone"].ToString();
                    txtQQ.Text = row["QQ"].ToString();
                    lblRegDate.Text = row["RegDate"].ToString();
                    lblLoginDate.Text = row["LoginDate"].ToString();
                    lblLoginTimes.Text = row["LoginTimes"].ToString();
                    lblLoginIP.Text = row["LoginIP"].ToString();
                }
                // Runs even when no user row was found; an exception anywhere in this block leaves
                // the form partly filled, with no message.
                BindUserField(base.LoginID);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 绑定会员自定义注册字段
        /// </summary>
        private void BindUserField(string userName)
        {
            // With no field definitions, the repeater is never bound.
            DataTable fields = DatabaseProvider.GetInstance().GetIndexuserregfields();
            if (fields.Rows.Count == 0)
                return;

            // The stored text has the form GetUserFields writes, e.g.
            // {Hobby:'Reading',Colors:'Red,Blue'}; with no row it stays empty and every field
            // renders its default.
            DataTable userFields = DatabaseProvider.GetInstance().GetUserFieldsByUserName(userName);
            string fieldData = string.Empty;
            if (userFields.Rows.Count != 0)
            {
                fieldData = userFields.Rows[0]["Fields"].ToString();
            }

            DataTable table = new DataTable("UserFields");
            bool found = false;
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Value", typeof(string));
            table.Columns.Add("keyword", typeof(string));

            // Group 1 is a run of characters other than ':', ',' and '{', and group 2 is the text
            // inside the quotes. The example above gives (Hobby, Reading) and (Colors, Red,Blue).
            Regex fieldRegex = new Regex("([^:,\\{]*):'([^']*)'");
            MatchCollection matches = fieldRegex.Matches(fieldData);

            foreach (DataRow field in fields.Rows)
            {
                // Only definitions whose IsSystem is "0" or null become rows.
                if (!(field["IsSystem"].ToString() == "0" || field["IsSystem"] == DBNull.Value))
                    continue;

                DataRow row = table.NewRow();
                string fieldName = field["FieldName"].ToString();
                string keyword = field["keyword"].ToString();
                string inputType = field["InputType"].ToString();
                row["Name"] = fieldName;
                row["keyword"] = keyword;

                // InputType "0" is a text box whose stored value is HTML-encoded; if the name
                // matches more than once, the last match wins. Rows for any other InputType not
                // handled below are still added, with no Value.
                if (inputType == "0")
                {
                    found = false;
                    foreach (Match match in matches)
                    {
                        if (fieldName == match.Groups[1].ToString())
                        {
                            row["Value"] = "<input name=\"" + keyword + "\" type=\"text\" value='" + System.Web.HttpUtility.HtmlEncode(match.Groups[2].ToString()) + "' style=\"width:250px;\" />";
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        row["Value"] = "<input name=\"" + keyword + "\" type=\"text\" value='' style=\"width:250px;\" />";
                    }
                }
                else if (inputType == "2")
                {
                    // InputType "2" is a radio group with options split on '|'. The option equal
                    // to the stored value is checked; with no stored match the first option is
                    // checked. For example, "Male|Female" with Female stored checks the second
                    // option.
                    string html = string.Empty;
                    found = false;
                    foreach (Match match in matches)
                    {
                        if (fieldName == match.Groups[1].ToString())
                        {
                            foreach (string option in field["InputValue"].ToString().Split('|'))
                            {
                                html += BuildChoice(keyword, "radio", option, option == match.Groups[2].ToString());
                                found = true;
                            }
                        }
                    }
                    if (!found)
                    {
                        string[] options = field["InputValue"].ToString().Split('|');
                        for (int i = 0; i < options.Length; i++)
                        {
                            html += BuildChoice(keyword, "radio", options[i], i == 0);
                        }
                    }
                    row["Value"] = html;
                }
                else if (inputType == "3")
                {
                    string html = string.Empty;
                    found = false;
                    foreach (Match match in matches)
                    {
                        if (fieldName == match.Groups[1].ToString())
                        {
                            // Wrapping the value in commas makes the test match whole items only:
                            // for "Red,Blue", ",Red,Blue," contains ",Blue," but a lone "Blu"
                            // would not match.
                            string selectedValues = "," + match.Groups[2].ToString() + ",";
                            foreach (string option in field["InputValue"].ToString().Split('|'))
                            {
                                html += BuildChoice(keyword, "checkbox", option, selectedValues.IndexOf("," + option + ",") != -1);
                                found = true;
                            }
                        }
                    }
                    if (!found)
                    {
                        // With no stored value, every checkbox is left unchecked.
                        foreach (string option in field["InputValue"].ToString().Split('|'))
                        {
                            html += BuildChoice(keyword, "checkbox", option, false);
                        }
                    }
                    row["Value"] = html;
                }
                else if (inputType == "4")
                {
                    string html = string.Empty;
                    found = false;
                    foreach (Match match in matches)
                    {
                        if (fieldName == match.Groups[1].ToString())
                        {
                            // InputType "4" is a dropdown that marks each option found in the
                            // comma-wrapped stored list as selected; the default dropdown marks
                            // none.
                            string selectedValues = "," + match.Groups[2].ToString() + ",";
                            html = "<select name=\"" + keyword + "\">";
                            foreach (string option in field["InputValue"].ToString().Split('|'))
                            {
                                if (selectedValues.IndexOf("," + option + ",") != -1)
                                    html += "<option value='" + option + "' selected >" + option + "</option>";
                                else
                                    html += "<option value='" + option + "' >" + option + "</option>";
                                found = true;
                            }
                            html += "</select>";
                        }
                    }
                    if (!found)
                    {
                        html = "<select name=\"" + keyword + "\">";
                        foreach (string option in field["InputValue"].ToString().Split('|'))
                        {
                            html += "<option value='" + option + "'>" + option + "</option>";
                        }
                        html += "</select>";
                    }
                    row["Value"] = html;
                }

                table.Rows.Add(row);
            }

            rptUserFields.DataSource = table;
            rptUserFields.DataBind();
        }

        /// <summary>
        /// Builds one input with its option text after it. For example, ("sex","radio","Male",true)
        /// gives &lt;input name="sex" class=radio type=radio value='Male' checked /&gt;Male
        /// followed by a space.
        /// </summary>
        private static string BuildChoice(string keyword, string type, string option, bool isChecked)
        {
            return "<input name=\"" + keyword + "\" class=radio type=" + type + " value='" + option + (isChecked ? "' checked />" : "' />") + option + " ";
        }

        /// <summary>
        /// The profile update runs first, then the custom fields are updated or inserted depending
        /// on whether a row exists. Any exception, including one from GetSource's parsing, shows
        /// the failure alert, even if the profile update already ran.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            string message = string.Empty;
            try
            {
                DatabaseProvider.GetInstance().UpdateUserByName(GetSource(), base.LoginID);
                if (DatabaseProvider.GetInstance().CheckUserFieldExits(base.LoginID))
                {
                    DatabaseProvider.GetInstance().UpdateUserFieldsByUserName(base.LoginID, utils.CheckStr(GetUserFields()));
                }
                else
                {
                    DatabaseProvider.GetInstance().InsertNewUserFields(base.LoginID, utils.CheckStr(GetUserFields()));
                }
                message = "修改成功";
            }
            catch
            {
                message = "修改失败";
            }
            utils.JsAlert(message);
        }

        private BrineRio.Entity.User GetSource()
        {
            string areaID = string.Empty;
            // Checks the deepest area level first and falls back to shallower ones, where "-1"
            // means nothing chosen. For example, Sel_3 "-1" and Sel_2 "15" give "15"; if all
            // levels are "-1" the result is "-1".
            if (utils.BrineRioRequest("ctl00$ContentPlaceHolder1$ddlAreaID_Sel_3", "1", "-1") != "-1")
            {
                areaID = utils.BrineRioRequest("ctl00$ContentPlaceHolder1$ddlAreaID_Sel_3", "1");
            }
            else if (utils.BrineRioRequest("ctl00$ContentPlaceHolder1$ddlAreaID_Sel_2", "1") != "-1")
            {
                areaID = utils.BrineRioRequest("ctl00$ContentPlaceHolder1$ddlAreaID_Sel_2", "1");
            }
            else if (utils.BrineRioRequest("ctl00$ContentPlaceHolder1$ddlAreaID_Sel_1", "1") != "-1")
            {
                areaID = utils.BrineRioRequest("ctl00$ContentPlaceHolder1$ddlAreaID_Sel_1", "1");
            }
            else if (utils.BrineRioRequest("ctl00$ContentPlaceHolder1$ddlAreaID_Sel_0", "1") != "-1")
            {
                areaID = utils.BrineRioRequest("ctl00$ContentPlaceHolder1$ddlAreaID_Sel_0", "1");
            }
            else
            {
                areaID = "-1";
            }

            BrineRio.Entity.User user = new BrineRio.Entity.User();
            try
            {
                user.Email = txtEmail.Text.Trim();
                // With no sex selected, SelectedValue is "" and Convert.ToInt32 throws. int.Parse
                // and the post code conversion throw the same way on non-numeric text; only a
                // blank post code becomes 0.
                user.Sex = Convert.ToInt32(rblSex.SelectedValue);
                user.BirthDay = txtBirthDay.Text.Trim();
                user.IdentityCard = txtIdentityCard.Text.Trim();
                user.TrueName = txtTrueName.Text.Trim();
                user.AreaID = int.Parse(areaID);
                user.Address = txtAddress.Text.Trim();
                user.PostCode = txtPostCode.Text.Trim() == "" ? 0 : Convert.ToInt32(txtPostCode.Text);
                user.Telephone = txtTelephone.Text;
                user.Phone = txtPhone.Text;
                user.QQ = txtQQ.Text;
            }
            catch
            {
                // Passes the exception on unchanged, so btnEdit_Click shows its failure message.
                throw;
            }
            return user;
        }

        /// <summary>
        /// Pairs the comma-separated form keys in userFields with the names in userFieldsName by
        /// position, and reads each key's posted value. For example, keys "f1,f2", names
        /// "Hobby,City", f1=Reading and f2=Paris give {Hobby:'Reading',City:'Paris'}. Checked
        /// checkboxes that share a name post their values comma-joined, which matches the comma
        /// test in BindUserField.
        /// </summary>
        private string GetUserFields()
        {
            string keys = string.Empty;
            string names = string.Empty;
            if (Request.Form["userFields"] != null)
            {
                keys = Request.Form["userFields"];
                names = Request.Form["userFieldsName"];
            }

            // With no userFields posted, both lists hold one empty entry and the result is {:''}.
            string[] keyList = keys.Split(',');
            string[] nameList = names.Split(',');
            string result = "{";
            for (int i = 0; i < keyList.Length; i++)
            {
                if (i == 0)
                    result = result + nameList[i] + ":'" + Request.Form[keyList[i]] + "'";
                else
                    result = result + "," + nameList[i] + ":'" + Request.Form[keyList[i]] + "'";
            }
            result += "}";
            return result;
        }

        private void BindData()
        {
        }

        /// <summary>
        /// True only when the cookie has a value and its decrypted first segment is not empty.
        /// </summary>
        public bool IsLogin()
        {
            if (CookieLoginID == "")
                return false;
            else
                return LoginID != "";
        }

        public string CookieLoginID
        {
            get
            {
                // Returns "" when the request has no BrineRioUser cookie.
                return HttpContext.Current.Request.Cookies["BrineRioUser"] == null ? "" : HttpContext.Current.Request.Cookies["BrineRioUser"].Value;
            }
            set
            {
                string url = string.Empty;
                string pattern = "http://(?<domain>[^\\/]*)";
                url = HttpContext.Current.Request.Url.ToString();
                Regex domainRegex = new Regex(pattern, RegexOptions.IgnoreCase);
                Match domainMatch = domainRegex.Match(url);
                string domain = domainMatch.Groups["domain"].Value;
                HttpContext.Current.Response.Cookies["BrineRioUser"].Value = value;
                if (url.ToLower().IndexOf("http://localhost") == -1 && url.ToLower().IndexOf("http://127.0.0.1") == -1)
                {
                    HttpContext.Current.Response.Cookies["BrineRioUser"].Domain = domain.Replace("www.", "");
                }
                if (isAutoLogin.Length > 0)
                    HttpContext.Current.Response.Cookies["BrineRioUser"].Expires = DateTime.Now.AddYears(20);
            }
        }

        /// <summary>
        /// Hides the base class's LoginID. It decrypts the cookie with CookieKey and keeps the text
        /// before the first '|', so "member01|..." gives "member01".
        /// </summary>
        public new string LoginID
        {
            get
            {
                if (CookieLoginID == "")
                    return "";
                else
                    return DecodeCookie(CookieLoginID).Split('|')[0];
            }
        }

        private string DecodeCookie(string str)
        {
            return EncrpytFactory.CreateInstance(BrineRio.Web.UI.TplPage.CookieKey).Decrypt(str);
        }

        /// <summary>
        /// When multi-language is on, the language comes from the current setting or the configured
        /// default. The page is rendered into a string, translated, and written with Response.Write
        /// instead of the given writer. An empty language renders normally.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig().MultiLang == "1")
            {
                LanguageType = Language.GetCurrentLanguageType(string.Empty);
                if (LanguageType == string.Empty)
                    LanguageType = LanguageConfigHelper.DefaultLanguage;

                if (LanguageType.Length > 0)
                {
                    StringWriter stringWriter = new StringWriter();
                    HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
                    base.Render(htmlWriter);
                    htmlWriter.Flush();
                    htmlWriter.Close();
                    string content = stringWriter.ToString();
                    content = transContent(content);
                    Response.Write(content);
                }
                else base.Render(writer);
            }
            else base.Render(writer);
        }

        private string transContent(string content)
        {
            string WebPageName = BrineRio.Common.utils.GetWebPageName();
            string transFile = string.Empty;

            // Only "en" and "cn", in any letter case, choose a file; the chosen file must exist or
            // an exception is thrown during rendering.
            if (LanguageType.ToLower() == "en")
                transFile = "../config/Lang/MembertransferEn.xml";
            else if (LanguageType.ToLower() == "cn")
                transFile = "../config/Lang/MembertransferCn.xml";

            if (!System.IO.File.Exists(Server.MapPath(transFile)))
                throw new Exception("XML File Not Exist");

            XmlDocument xml = new XmlDocument();
            xml.Load(Server.MapPath(transFile));

            // Each child of the matching page node replaces every occurrence of its key with its
            // value, in document order, so an earlier replacement can change text that a later key
            // looks for. With no matching node, the content comes back unchanged.
            XmlNode node = xml.SelectSingleNode("//page[@name='" + strPage + "']");
            if (node != null)
            {
                XmlNodeList ttnl = node.ChildNodes;
                foreach (XmlNode n in ttnl)
                {
                    string key = n.Attributes["key"].Value;
                    string value = n.Attributes["value"].Value;
                    content = content.Replace(key, value);
                }
            }

            return content;
        }


        #region 语言切换

        /// <summary>
        /// Wraps m_LanguageType; Page_Load and Render set it, and transContent reads it.
        /// </summary>
        public string LanguageType
        {
            get { return m_LanguageType ; }
            set { m_LanguageType = value; }
        }

        #endregion

    }
}
