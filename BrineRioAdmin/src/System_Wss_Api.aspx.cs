using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Common;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;

namespace BrineRio.Admin
{
    /// <summary>
    /// 数据统计
    /// </summary>
    public partial class System_Wss_Api : BrineRio.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // BindData runs on every request, postbacks included, and before click handlers, so a
            // registration saved by Button1_Click shows only on the next request.
            BindData();
        }

        private void BindData()
        {
            string configpath = string.Empty;
            string wssConfigString = string.Empty;

            //获取配置文件路径
            configpath = Server.MapPath("../config/cnzz.config");
            //读取文件
            if (File.Exists(configpath))
            {
                wssConfigString = File.ReadAllText(configpath);

                if (wssConfigString.IndexOf("|") != -1)
                {
                    this.btnReg.Visible = false;
                    this.btnLogin.Visible = true;
                    Panel1.Visible = true;
                    string[] configArray = wssConfigString.Split('|');
                    // The first '|'-separated part of the stored text becomes the id in a script
                    // tag, shown as text inside a textarea.
                    lbScript.Text = "<textarea rows=4 cols=95><script src='http://pw.cnzz.com/c.php?id=" + configArray[0] + "&l=2' language='JavaScript' charset='gb2312'></script></textarea>";
                }
            }
            else
            {
                // A missing file is created empty, so Button2_Click's ReadAllText finds it and its
                // empty-string check skips the redirect.
                File.WriteAllText(configpath, "");
            }


        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            string wssApiResultString = string.Empty;
            string configpaths = string.Empty;

            configpaths = Server.MapPath("../config/cnzz.config");

            string domain = Request.Url.Host;
            Response.Write(HttpUtility.HtmlEncode(domain) + "<br>");
            // The key is the lower-cased MD5 hex of the request host joined with a fixed suffix,
            // so each host gets its own key.
            string key = utils.MD5(domain + "PARTNER_SECRET_PLACEHOLDER").ToLower();
            string url = "http://wss.cnzz.com/user/companion/brinerio.php?domain=" + HttpUtility.UrlEncode(domain) + "&key=" + key;
            //远程处理数据
            wssApiResultString = GetWebResponse(url);
            Response.Write(HttpUtility.HtmlEncode(url));
            // Only a reply containing '@' is stored, with every '@' turned into '|' (for example
            // 'A@B' is saved as 'A|B'); any other reply leaves the file as it was.
            if (wssApiResultString.IndexOf("@") != -1)
            {
                File.WriteAllText(configpaths, wssApiResultString.Replace("@", "|"));
            }
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            string login_url = string.Empty;
            string configpaths = string.Empty;
            
            configpaths = Server.MapPath("../config/cnzz.config");
            string wssConfigSting = File.ReadAllText(configpaths);

            if (wssConfigSting != "")
            {
                string[] wssArray = wssConfigSting.Split('|');

                // The first stored part is sent as the site id and the second as the password, in
                // the order Button1_Click saved them.
                login_url = "http://wss.cnzz.com/user/companion/brinerio_login.php?site_id=" + wssArray[0] + "&password=" + wssArray[1];
                Response.Redirect(login_url);
            }
        }

        /// <summary>
        /// 获取API数据
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string GetWebResponse(string url)
        {
            StreamReader sr = null;
            Encoding myEncoding = System.Text.Encoding.GetEncoding("utf-8");
            WebRequest myWebRequest = null;
            WebResponse myWebResponse = null;
            myWebRequest = WebRequest.Create(url);
            string retString;
            try
            {
                myWebResponse = myWebRequest.GetResponse();
                // The body is always read as UTF-8, whatever charset the response declares.
                sr = new StreamReader(myWebResponse.GetResponseStream(), myEncoding);
                retString = sr.ReadToEnd();
            }
            catch (Exception ex)
            {

                // On any request or read failure, the exception text is written and the response
                // ended; in ASP.NET, Response.End normally stops the rest of the request, so
                // Button1_Click does not go on.
                retString = "";
                System.Web.HttpContext.Current.Response.Write(ex.ToString());
                System.Web.HttpContext.Current.Response.End();
            }
            return retString;
        }
    }
}
