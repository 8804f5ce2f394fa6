/*
 * Signs a user into this site through a remote sign-on service whose settings come from a
 * '$'-separated config file: field 0 is the api key, field 1 the signing secret and field 3 the
 * remote base URL. Page_Load reads that file and then does one of three things: it sends the
 * browser to the remote login page, it clears the local login, or, when the remote side returns
 * with an auth_token, it hands off to CreateSigStr. CreateSigStr exchanges the token for a user
 * name and session key and logs the user in. CheckRegNewUser then pulls the remote password and
 * email to create or update the local user row. Both remote calls are signed with MD5 over the
 * concatenated name=value pairs plus the secret, and their XML replies are read with a regular
 * expression.
 */
using System;
using System.Data;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Net;
using BrineRio.Config;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;


    public class member_dzapi : TplPage, IRequiresSessionState
    {
        protected HtmlInputText call_id;
        /// <summary>
        /// Receives the precomputed signature string in Page_Load.
        /// </summary>
        protected HtmlInputText sig;
        public string auth_token;
        private string api_key;
        /// <summary>
        /// Name of the remote method being signed. Page_Load sets it to Auth.GetSession and
        /// CheckRegNewUser overwrites it with Users.GetInfo, so CreateSigStr must build its
        /// signature before that call.
        /// </summary>
        private string method;
        /// <summary>
        /// 使用密钥
        /// </summary>
        private string api_pass = string.Empty;
        private string kftconfigpath;
        /// <summary>
        /// Holds the config fields split on '$'. Only indexes 0, 1 and 3 are read, so the redirect
        /// and service paths need at least four fields in the file.
        /// </summary>
        private string[] kftconfigcontent;


        /// <summary>
        /// Hides the base Profile with a typed view of the current request's profile; the cast
        /// throws if the profile is not a DefaultProfile.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            //检查配置文件
            kftconfigpath = Server.MapPath(BaseConfig.VirtualPath + "config/ApiConfig.config");
            kftconfigcontent = new string[3];
            bool openstae = true;
            if (System.IO.File.Exists(kftconfigpath))
            {
                kftconfigcontent = System.IO.File.ReadAllText(kftconfigpath, Encoding.UTF8).Split('$');
                openstae = true;
            }
            else
            {
                openstae = false;
            }
            // When the config file is absent, none of the login handling below runs and the page
            // renders as is.
            if (openstae)
            {
                api_key = kftconfigcontent[0];
                method = "Auth.GetSession";
                api_pass = kftconfigcontent[1];
                string sigstr = string.Empty; //加密str
                // Fixed signature over call_id 9 and user_name admin, written into the sig input
                // of the rendered page.
                sigstr = "api_key=" + api_key + "call_id=9method=Auth.GetSessionuser_name=admin" + api_pass;
                sigstr = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(sigstr, "MD5").ToLower();
                sig.Value = sigstr;
                // A user_status parameter takes priority over auth_token. Only the value 1 starts
                // a login check; any other value logs out.
                if (Request.QueryString["user_status"] != null)
                {
                    if (Request.QueryString["user_status"] == "1")
                    {
                        if (IsLogin())
                        {
                            System.Web.HttpContext.Current.Response.Redirect(BaseConfig.VirtualPath + "js_userinfo.aspx?isover=1");
                            System.Web.HttpContext.Current.Response.End();
                        }
                        else
                        {
                            // Sends the browser to the remote login page, with next pointing back
                            // to js_userinfo.aspx on this site.
                            System.Web.HttpContext.Current.Response.Redirect(kftconfigcontent[3] + "login.aspx?api_key=" + kftconfigcontent[0] + "&next=" + BaseConfig.VirtualPath + "js_userinfo.aspx");
                            System.Web.HttpContext.Current.Response.End();
                        }
                    }
                    else
                    {
                        // Any user_status other than 1 clears CookieLoginID before returning to
                        // js_userinfo.aspx.
                        CookieLoginID = "";
                        System.Web.HttpContext.Current.Response.Redirect(BaseConfig.VirtualPath + "js_userinfo.aspx?isover=1");
                        System.Web.HttpContext.Current.Response.End();
                    }
                }
                else
                {
                    // Without user_status, an auth_token in the query means the remote login has
                    // come back, so the token is exchanged for a user.
                    if (Request.QueryString["auth_token"] != null)
                    {
                        CreateSigStr();
                    }
                }
            }
        }

        private void CreateSigStr()
        {
            auth_token = Request.QueryString["auth_token"];
            System.Web.HttpContext.Current.Response.Cookies["BrineRio_auth_token"].Value = auth_token;
            string sigstr = string.Empty; //加密str
            // For api_key K and token T the hashed text is
            // api_keyKauth_token=Tmethod=Auth.GetSession followed by the secret; names appear in
            // alphabetical order.
            sigstr = "api_key=" + api_key + "auth_token=" + auth_token + "method=" + method + api_pass;
            sigstr = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(sigstr, "MD5").ToLower();


            //得到user
            string apiurl = string.Empty;
            // Only auth_token is URL-encoded here; api_key, method and the hex signature are
            // placed in the URL as they are.
            apiurl = kftconfigcontent[3] + "services/restserver.aspx?api_key=" + api_key + "&auth_token=" + HttpUtility.UrlEncode(auth_token) + "&method=" + method + "&sig=" + sigstr;
            string result = GetRequestText(apiurl);
            string username = ReadXmlString("user_name", result);
            // An empty user name also covers a failed request, since GetRequestText returns an
            // empty string on any error.
            if (username != "")
            {
                System.Web.HttpContext.Current.Response.Cookies["session_key"].Value = ReadXmlString("session_key", result);
                Login(username);
                CheckRegNewUser(username, ReadXmlString("session_key", result), ReadXmlString("uid", result));
            }
            else
            {
                // Response.Redirect ends the response by default, so the redirect to next below is
                // reached only after a successful login.
                Response.Redirect(kftconfigcontent[3] + "login.aspx?api_key=" + api_key);
            }
            if (Request.QueryString["next"] != null && IsAllowedNextUrl(Request.QueryString["next"].ToString()))
            {
                Response.Redirect(Request.QueryString["next"].ToString());
            }
            else
            {
                Response.Redirect(kftconfigcontent[3]);
            }

        }

        /// <summary>
        /// 判断跳转地址是否为本站地址或论坛地址
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private bool IsAllowedNextUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            foreach (char c in url)
            {
                if (char.IsControl(c))
                {
                    return false;
                }
            }
            // URLs beginning with the remote base URL are accepted before the relative-path
            // checks.
            string forum = kftconfigcontent[3];
            if (!string.IsNullOrEmpty(forum) && url.StartsWith(forum, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            // A leading pair of slashes or backslashes, as in //host/path, is read by browsers as
            // another host, so it is refused before the relative check.
            if (url.Length > 1 && (url[0] == '/' || url[0] == '\\') && (url[1] == '/' || url[1] == '\\'))
            {
                return false;
            }
            Uri parsed;
            return Uri.TryCreate(url, UriKind.Relative, out parsed);
        }

        /// <summary>
        /// 当新登陆用户不存在数据库时生成新的数据库user
        /// </summary>
        /// <param name="username"></param>
        /// <param name="session"></param>
        /// <param name="uid"></param>
        private void CheckRegNewUser(string username, string session, string uid)
        {
            // The lookup result decides below whether the user is inserted or only updated.
            DataTable dt = DatabaseProvider.GetInstance().GetUserByName(username);
            //得到该uid
            string userinfoFeild = "password,email";
            method = "Users.GetInfo";
            string sigstr = string.Empty; //加密str
            // The tick count gives each request a fresh call_id.
            long callId = DateTime.Now.Ticks;
            // Pairs are joined in alphabetical order of their names, the same order as the query
            // string below, and the secret is appended last.
            sigstr = "api_key=" + api_key + "call_id=" + callId + "fields=" + userinfoFeild + "method=" + method + "session_key=" + session + "uids=" + uid + api_pass;
            sigstr = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(sigstr, "MD5").ToLower();
            string apiurl = kftconfigcontent[3] + "services/restserver.aspx?api_key=" + api_key + "&call_id=" + callId + "&fields=" + userinfoFeild + "&method=" + method + "&session_key=" + session + "&uids=" + uid + "&sig=" + sigstr;
            string result = GetRequestText(apiurl);
            if (dt.Rows.Count == 0)
            {
                BrineRio.Entity.User user = new User();
                user.Name = username;
                user.GroupID = -1;
                // A password or email missing from the reply is stored as an empty string.
                user.Password = ReadXmlString("password", result);
                user.Email = ReadXmlString("email", result);
                BrineRio.Data.DatabaseProvider.GetInstance().InsertUser(user);
            }
            else
            {
                // Existing users only have their password refreshed from the remote reply.
                BrineRio.Data.DatabaseProvider.GetInstance().UpdateUserPass(username, ReadXmlString("password", result));
            }
        }

        /// <summary>
        /// 读取返回xml中的值
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private string ReadXmlString(string tag, string content)
        {
            // Matches the first <tag>text</tag> pair, ignoring case. For tag uid and content
            // <uid>42</uid> the result is 42. With no match Groups[1] is empty, so the method
            // returns an empty string.
            Regex objP = new Regex("<" + tag + ">([^<>]*)</" + tag + ">", RegexOptions.IgnoreCase);//提取的正则表达式
            string strUserinfo = string.Empty;
            strUserinfo = objP.Match(content).Groups[1].ToString();
            return strUserinfo;
        }

        /// <summary>
        /// 获取源代码
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string GetRequestText(string url)
        {
            //声明一个StreamReader对象
            StreamReader sr = null;
            Encoding encode = Encoding.GetEncoding("utf-8");

            WebRequest myRequest = null;
            WebResponse myResponse = null;

            myRequest = WebRequest.Create(url);
            string result;
            try
            {
                // Any failure, including an HTTP error status that makes GetResponse throw, yields
                // an empty string instead of an exception.
                myResponse = myRequest.GetResponse();
                sr = new StreamReader(myResponse.GetResponseStream(), encode);

                result = sr.ReadToEnd();
            }
            catch (Exception)
            {
                result = "";
            }
            finally
            {
                //关闭响应，释放连接（每个主机只有两个连接）
                if (sr != null) sr.Close();
                if (myResponse != null) myResponse.Close();
            }
            return result;
        }


        protected void Button1_Click(object sender, EventArgs e)
        {

        }
    }
