/*
 * Builds per-visitor header data: a URL-encoded "p" parameter, the member grade label and an
 * unread-message count. It also loads base config and reads ApiConfig.config, a "$"-separated file
 * whose third field set to "1" turns the API flag on. InitUserGroupInfo runs before the config is
 * read. The message count is fetched only when IsLogin() is true. CheckBbsLogin uses the config
 * fields and GetRequestText to ask a remote status service about the visitor's auth-token cookie.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Config.Provider;
using BrineRio.Data;
using BrineRio.Entity;
namespace BrineRio.Web
{
    public class js_userinfo : BrineRio.Web.UI.TplPage
    {
        public string p = string.Empty;
        public string msgcount = string.Empty;
        public string UserGradeName = string.Empty;
        public BaseConfig config;
        private string[] kftconfigcontent;
        private string kftconfigpath = string.Empty;
        public js_userinfo()
        {
            // Reads "p" with default "0", then URL-encodes it so it can be placed into a link.
            p = utils.BrineRioRequest("p", "0", "index.aspx");
            p = HttpUtility.UrlEncode(p);
            this.InitUserGroupInfo();
            config = DatabaseProvider.GetInstance().ReadBaseConfig();
            kftconfigpath = Server.MapPath(BaseConfig.VirtualPath + "config/ApiConfig.config");
            kftconfigcontent = new string[3];
            bool kftisApi = true;
            if (System.IO.File.Exists(kftconfigpath))//文档是否存在
            {
                // Fields: [0] API key, [1] the string appended to the hash input, [2] the API
                // on/off flag.
                kftconfigcontent = File.ReadAllText(kftconfigpath, System.Text.Encoding.UTF8).Split('$');
                // Only an exact "1" enables the API; a missing file also leaves it off.
                if (kftconfigcontent[2] == "1")
                {
                    kftisApi = true;
                }
                else
                {
                    kftisApi = false;
                }
            }
            else
            {
                kftisApi = false;
            }
            if (base.IsLogin())
            {
                msgcount = DatabaseProvider.GetInstance().GetIndexmessagecount(base.LoginID);
                // A count such as "5" becomes "(5)"; "0" becomes an empty string, so nothing is
                // shown.
                if (msgcount != "0")
                {
                    msgcount = "(" + msgcount + ")";
                }
                else
                {
                    msgcount = "";
                }
            }
        }
        /// <summary>
        /// Sets UserGradeName to the grade from the database, to a "grade does not exist" label
        /// when no row comes back, or to a "not logged in" label when the login cookie id is empty.
        /// </summary>
        private void InitUserGroupInfo()
        {
            if (base.CookieLoginID != "")
            {
                // The check uses CookieLoginID, but the grade query uses LoginID.
                DataTable userGroup = DatabaseProvider.GetInstance().GetUserGradeName(this.LoginID);
                if ((userGroup != null) && (userGroup.Rows.Count > 0))
                {
                    this.UserGradeName = userGroup.Rows[0]["Name"].ToString();
                }
                else
                {
                    this.UserGradeName = "会员等级不存在";
                }
            }
            else
            {
                this.UserGradeName = "未登录会员";
            }
        }

        /// <summary>
        /// Returns true at once when there is no BrineRio_auth_token cookie. Otherwise it sends a
        /// request to the status service built from the config and returns true only when the reply
        /// is exactly "1".
        /// </summary>
        private bool CheckBbsLogin()//检测用户登录状态
        {
            string url;
            string xml = string.Empty;
            string loginTime = DateTime.Now.Ticks.ToString();
            string method = "Users.GetLoggedInUser";
            string bbsKey = kftconfigcontent[0];//API密匙
            string bbsKey1 = kftconfigcontent[1];
            if (System.Web.HttpContext.Current.Request.Cookies["BrineRio_auth_token"] != null)
            {
                xml = System.Web.HttpContext.Current.Request.Cookies["BrineRio_auth_token"].Value;
            }
            else
            {
                return true;
            }
            // Joins key=value pairs with no separators, adds config field [1] at the end, then
            // takes the lowercase hex MD5.
            string verifycode = "api_key=" + bbsKey + "auth_token=" + xml + "call_id=" + loginTime + "method=" + method + bbsKey1;
            verifycode = FormsAuthentication.HashPasswordForStoringInConfigFile(verifycode, "MD5").ToLower();
            url = kftconfigcontent[3] + "services/status.aspx?api_key=" + bbsKey;
            string myresult = GetRequestText(url);
            // Writes the URL and the reply into the page output and ends the response.
            System.Web.HttpContext.Current.Response.Write(url);
            System.Web.HttpContext.Current.Response.Write(myresult);
            System.Web.HttpContext.Current.Response.End();
            if (myresult == "1")
            {
                return true;
            }
            else
            {
                return false;
            }


        }
        /// <summary>
        /// Returns the text inside the first &lt;tag ...&gt;text&lt;/tag&gt;, ignoring case. A
        /// space after the tag name is required, so tags without attributes never match. For
        /// example, tag "uid" in "&lt;uid type=\"int\"&gt;42&lt;/uid&gt;" gives "42". With no match
        /// it returns an empty string.
        /// </summary>
        private string ReadXmlString(string tag, string content)
        {
            Regex re = new Regex("<" + tag + " [^>]*>([^<>]*)</" + tag + ">", RegexOptions.IgnoreCase);
            string strResult = string.Empty;
            strResult = re.Match(content).Groups[1].ToString();
            return strResult;
        }
        /// <summary>
        /// Does a plain request and decodes the body as UTF-8. Any failure while getting or reading
        /// the response gives "". WebRequest.Create is outside the try, so a malformed URL still
        /// throws to the caller.
        /// </summary>
        private string GetRequestText(string url)
        {
            string html;
            StreamReader reader = null;
            StreamWriter writer = null;
            Encoding encoding = System.Text.Encoding.GetEncoding("utf-8");

            WebRequest myRequest = null;

            WebResponse myResponse = null;
            myRequest = WebRequest.Create(url);

            try
            {
                myResponse = myRequest.GetResponse();
                reader = new StreamReader(myResponse.GetResponseStream(), encoding);
                html = reader.ReadToEnd();

            }
            catch (Exception)
            {
                html = "";
            }

            return html;
        }
    }
}
