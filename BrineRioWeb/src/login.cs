/*
 * Handles a login form post. The constructor loads the base config and reads a '$'-separated API
 * config file to set isApi. It runs CheckUserLogin only when act is "login". CheckUserLogin checks
 * the captcha if that is enabled and authenticates through NormalLogin or EmailOrNameLogin, which
 * fill a DataTable and username by ref. For an unlocked account it signs in, records IP and
 * status, moves the visitor cart kept under the page's guid to the user, reprices it, and
 * redirects. The return URL has price parameters stripped, is limited by LocalReturnUrl to
 * same-host or relative targets, and is escaped by JsStringEncode before going into a script.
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
using BrineRio.Data;
using BrineRio.Entity;
namespace BrineRio.Web
{
    public class login : BrineRio.Web.UI.TplPage
    {
        public BaseConfig config;
        /// <summary>
        /// True only when the API config file exists and its third '$'-separated field is "1"; it
        /// decides whether LoginDZNT runs after a successful login.
        /// </summary>
        private bool isApi;
        public login()
        {
            config = DatabaseProvider.GetInstance().ReadBaseConfig();
            string configpath = Server.MapPath(BaseConfig.VirtualPath + "config/ApiConfig.config");
            string[] configcontent = new string[3];
            isApi = true;
            if (System.IO.File.Exists(configpath))//文档是否存在
            {
                // The file needs at least two '$' separators so that index 2 exists; with fewer,
                // the next line throws and the page never reaches the act dispatch.
                configcontent = File.ReadAllText(configpath, System.Text.Encoding.UTF8).Split('$');
                if (configcontent[2] == "1")
                {
                    isApi = true;
                }
                else
                {
                    isApi = false;
                }
            }
            else
            {
                isApi = false;
            }
            // Only act=login triggers processing; any other value leaves the page to render
            // without checking credentials.
            string act = utils.BrineRioRequest("act", "1");

            switch (act)
            {
                case "login":
                    this.CheckUserLogin();
                    break;
            }
        }
        /// <summary>
        /// Needs NormalLogin or EmailOrNameLogin to leave dt null on failure, because the lock
        /// check and the sign-in steps key off dt alone.
        /// </summary>
        private void CheckUserLogin()
        {
            string verify = utils.BrineRioRequest("verify", "1");
            string url = utils.BrineRioRequest("url");
            // The captcha is enforced when SafeCode_Login is "0"; the posted code must match the
            // stored one exactly, and a mismatch alerts and stops before any credential lookup.
            if (config.SafeCode_Login.Value == "0")
            {
                string cookieverify = utils.GetVerifyCode();

                if (verify != cookieverify)
                {
                    utils.JsAlert("验证码不正确！");
                    return;
                }
            }
            DataTable dt = null;
            string username = string.Empty;
            // logintype defaults to "0"; a value other than "0" or "1" runs neither helper, so dt
            // stays null and the request ends with no response text from this method.
            string logintype = utils.BrineRioRequest("logintype", "1", "0");
            switch (logintype)
            {
                case "0":
                    this.NormalLogin(ref dt, ref username);
                    break;

                case "1":
                    this.EmailOrNameLogin(ref dt, ref username);
                    break;
            }

            // Failed credentials leave dt null, and the helper has already written its alert, so
            // this branch has nothing left to do.
            if (dt == null || dt.Rows.Count == 0)
            {
            }
            else
            {
                if (dt.Rows[0]["IsLock"].ToString() == "1")
                {
                    utils.JsAlert("该帐户已经被锁定，无法登陆！");
                }
                else
                {
                    base.Login(username);
                    DatabaseProvider.GetInstance().UpdateUserLastIP(username, utils.GetTrueIp());
                    DatabaseProvider.GetInstance().UpdateUserLoginStatus(username);
                    // The optional deletion runs before the cart rows are tied to this guid and
                    // username, and UpdateCartPrice runs after both updates so it reprices the
                    // rows as they end up.
                    if (config.CanSafeCart.Value == "1")
                    {
                        DatabaseProvider.GetInstance().DeleteOldCartByUsername(this.guid, username);
                    }
                    DatabaseProvider.GetInstance().UpdateCartGuidByUsername(this.guid, username);
                    DatabaseProvider.GetInstance().UpdateOldCartByUsername(this.guid, username);
                    this.UpdateCartPrice(guid, username);
                    // Removes price parameters in raw and URL-encoded form, e.g.
                    // "cart.aspx?id=5&price=12.50&x=1" becomes "cart.aspx?id=5&x=1".
                    url = Regex.Replace(url, @"&price=[\.0-9]*", "");
                    url = Regex.Replace(url, @"%26price%3d[\.0-9]*", "");
                    DatabaseProvider.GetInstance().UpdateUserGuid(username, guid);
                    url = LocalReturnUrl(url);
                    // LocalReturnUrl can return an empty string when the posted url is empty or
                    // all spaces; that case falls back to the home page.
                    if (url == "")
                    {
                        url = "index.aspx";
                    }
                    // LoginDZNT redirects and ends the response when it succeeds; exceptions from
                    // it are caught here, leaving the script redirect below as the path when isApi
                    // is false or the hand-off throws.
                    if (isApi)
                    {
                        try
                        {
                            LoginDZNT(url);
                        }
                        catch
                        {
                        }
                    }
                    // JsStringEncode keeps quotes, backslashes and angle brackets in url from
                    // closing the string literal or the script tag.
                    HttpContext.Current.Response.Write("<script language='javascript'>window.location.href='" + JsStringEncode(url) + "';</script>");
                    HttpContext.Current.Response.End();
                }
            }
        }

        /// <summary>
        /// Returns index.aspx for control characters, for "//", "\" or "/\" prefixes, for absolute
        /// URLs whose scheme is not http or https or whose host differs from the request's, and for
        /// a colon before any '/', '?' or '#'. E.g. "javascript:x" has colon 10 and no terminator,
        /// so it is rejected; "order.aspx?t=a:b" passes because '?' comes first.
        /// </summary>
        private static string LocalReturnUrl(string url)
        {
            foreach (char c in url)
            {
                if (c < ' ') return "index.aspx";
            }
            url = url.Trim();
            if (url.StartsWith("//") || url.StartsWith("\\") || url.StartsWith("/\\")) return "index.aspx";
            Uri target;
            if (Uri.TryCreate(url, UriKind.Absolute, out target))
            {
                // Host comparison ignores case and does not look at the port.
                if ((target.Scheme != Uri.UriSchemeHttp && target.Scheme != Uri.UriSchemeHttps) || !string.Equals(target.Host, HttpContext.Current.Request.Url.Host, StringComparison.OrdinalIgnoreCase)) return "index.aspx";
                return url;
            }
            int colon = url.IndexOf(':');
            int end = url.IndexOfAny(new char[] { '/', '?', '#' });
            if (colon >= 0 && (end == -1 || colon < end)) return "index.aspx";
            return url;
        }

        private static string JsStringEncode(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        private void RequestAppUrl(string appUrl)
        {
            HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(appUrl);
            httpReq.BeginGetResponse(new AsyncCallback(RespCallback), new object());

        }

        private static void RespCallback(IAsyncResult ar)
        {
            CookieContainer cookieSaver = new CookieContainer();

        }
        /// <summary>
        /// Sends the browser to the info-center API with the posted username and password, an email
        /// built from the username, a code hashed from a fixed string, and directUrl as the return
        /// target; each value is URL-encoded.
        /// </summary>
        private void LoginDZNT(string directUrl)
        {

            string username = utils.BrineRioRequest("username", "1");
            string password = utils.BrineRioRequest("password", "1");
            string email = username + "@member.example";
            string UC_KEY = utils.MD5("IC_KEY_PLACEHOLDER");
            string url = utils.GetTrueUrl() + BaseConfig.VirtualPath + "member/InfoCenter/InfoCenterApi.aspx?action=login&ic_app=BrineRio&ic_key=User&ic_code=" + UC_KEY + "&username=" + HttpUtility.UrlEncode(username) + "&password=" + HttpUtility.UrlEncode(password) + "&email=" + HttpUtility.UrlEncode(email) + "&ic_url=" + HttpUtility.UrlEncode(directUrl);
            HttpContext.Current.Response.Redirect(url);
            HttpContext.Current.Response.End();
        }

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

        /// <summary>
        /// The posted password is MD5-hashed before comparison, and CheckUserLogin returns "0" on
        /// failure. On success dt holds the user row, and the inherited isAutoLogin takes the
        /// checkbox value as posted.
        /// </summary>
        private void NormalLogin(ref DataTable dt, ref string username)
        {
            username = utils.BrineRioRequest("username", "1");
            string password = utils.MD5(utils.BrineRioRequest("password", "1"));
            string cbxAutoLogin = utils.BrineRioRequest("cbxAutoLogin", "1");
            if (DatabaseProvider.GetInstance().CheckUserLogin(username, password) == "0")
            {
                utils.JsAlert("用户名或者密码错误");
            }
            else
            {

                dt = DatabaseProvider.GetInstance().GetUserByName(username);
                isAutoLogin = cbxAutoLogin;
            }
        }

        /// <summary>
        /// username goes by ref, so whatever CheckUserLoginEmailOrCard leaves in it is the name
        /// used by GetUserByName and by the rest of the login.
        /// </summary>
        private void EmailOrNameLogin(ref DataTable dt, ref string username)
        {
            username = utils.BrineRioRequest("username", "1");
            string password = utils.MD5(utils.BrineRioRequest("password", "1"));
            string cbxAutoLogin = utils.BrineRioRequest("cbxAutoLogin", "1");
            if (DatabaseProvider.GetInstance().CheckUserLoginEmailOrCard(ref username, password) == "0")
            {
                utils.JsAlert("用户名或者密码错误");
            }
            else
            {

                dt = DatabaseProvider.GetInstance().GetUserByName(username);
                isAutoLogin = cbxAutoLogin;
            }
        }
        /// <summary>
        /// Reprices each row of the cart stored under guid and userName. It takes the first column
        /// from GetIndexProductPrice for the user's group when that returns rows. Otherwise it uses
        /// the true product's price times the group discount percent, or "0" when no true product
        /// row exists. It needs the user row to exist.
        /// </summary>
        private void UpdateCartPrice(string guid, string userName)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetUserByName(userName);
            string userGradeId = dt.Rows[0]["groupid"].ToString();
            string userGradeName;
            string productprice = string.Empty;
            DataTable cartdt = DatabaseProvider.GetInstance().GetIndexusercart(guid, userName);
            for (int i = 0; i < cartdt.Rows.Count; i++)
            {
                dt = DatabaseProvider.GetInstance().GetIndexProductPrice(cartdt.Rows[i]["productid"].ToString(), cartdt.Rows[i]["trueproductid"].ToString(), userGradeId);
                if (dt.Rows.Count != 0)
                {
                    userGradeName = dt.Rows[0][0].ToString();
                }
                else
                {
                    dt = DatabaseProvider.GetInstance().GetIndextrueproductdetail(cartdt.Rows[i]["trueproductid"].ToString());
                    if (dt.Rows.Count > 0)
                    {
                        string memberprice = dt.Rows[0]["price"].ToString();
                        dt = DatabaseProvider.GetInstance().GetUserGroupById(userGradeId);
                        string discount = dt.Rows[0]["discount"].ToString();
                        // E.g. price 200 with discount 85 gives 200 / 100 * 85 = 170.00;
                        // decimal.Parse uses the current culture and throws on non-numeric text.
                        userGradeName = (Math.Round((decimal.Parse(memberprice) / 100) * decimal.Parse(discount), 2)).ToString();
                    }
                    else
                        userGradeName = "0";
                }
                DatabaseProvider.GetInstance().UpdateCartPrice(cartdt.Rows[i]["id"].ToString(), userGradeName);

            }
        }
    }
}
