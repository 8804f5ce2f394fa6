using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Config.Provider;

namespace BrineRio.Web
{
    public partial class logout : BrineRio.Web.UI.TplPage
    {
        protected override void OnInit(EventArgs e)
        {
            string strPrimaryHttpHost = String.Empty;
            string strDomainRegex = @"http://(?<domain>[^\/]*)";

            strPrimaryHttpHost = Page.Request.Url.ToString();
            Regex objRegex = new Regex(strDomainRegex, RegexOptions.IgnoreCase);
            Match m = objRegex.Match(strPrimaryHttpHost);
            string domainkey = m.Groups["domain"].Value;
            var cks1 = new HttpCookie("BrineRioUser");
            if (strPrimaryHttpHost.ToLower().IndexOf("http://localhost") == -1 && strPrimaryHttpHost.ToLower().IndexOf("http://127.0.0.1") == -1)
            {
                cks1.Domain = domainkey.ToLower().Replace("www.", "");
            }
            cks1.Values.Clear();
            // A past expiry makes the browser delete the cookie, which happens only when this
            // Domain matches the one the cookie was set with.
            cks1.Expires = DateTime.Now.AddYears(-1);
            HttpContext.Current.Response.AppendCookie(cks1);

            var cks2 = new HttpCookie("BrineRioUserTemp");
            if (strPrimaryHttpHost.ToLower().IndexOf("http://localhost") == -1 && strPrimaryHttpHost.ToLower().IndexOf("http://127.0.0.1") == -1)
            {
                cks2.Domain = domainkey.ToLower().Replace("www.", "");
            }
            cks2.Values.Clear();
            cks2.Expires = DateTime.Now.AddYears(-1);
            HttpContext.Current.Response.AppendCookie(cks2);

            var cks3 = new HttpCookie("guid");
            if (strPrimaryHttpHost.ToLower().IndexOf("http://localhost") == -1 && strPrimaryHttpHost.ToLower().IndexOf("http://127.0.0.1") == -1)
            {
                cks3.Domain = domainkey.ToLower().Replace("www.", "");
            }
            cks3.Values.Clear();
            cks3.Expires = DateTime.Now.AddYears(-1);
            HttpContext.Current.Response.AppendCookie(cks3);

            string filePath = Server.MapPath(BaseConfig.VirtualPath + "config/ApiConfig.config");
            string[] strArr = new string[3];
            bool isexiFile = true;

            if (File.Exists(filePath))
            {
                string strValue = File.ReadAllText(filePath, Encoding.UTF8);
                // The file must split into at least three parts or strArr[2] throws
                // IndexOutOfRangeException.
                strArr = strValue.Split('$');

                if (strArr[2] == "1")
                {
                    isexiFile = true;
                }
                else
                {
                    isexiFile = false;
                }
            }
            else
            {
                isexiFile = false;
            }
            if (isexiFile)
            {
                string txt = "v5shopv5mall";
                // The ic_code sent to the API is the MD5 of a fixed string.
                string Md5v5 = BrineRio.Common.utils.MD5(txt);

                string strurl = BaseConfig.VirtualPath + "index.aspx";

                // Absolute URL from GetTrueUrl plus the virtual path; the return address is
                // URL-encoded so it survives as a single query value.
                string strurl3 = BrineRio.Common.utils.GetTrueUrl() + BaseConfig.VirtualPath + "member/InfoCenter/InfoCenterApi.aspx?action=logout&ic_app=BrineRio&ic_key=User&ic_code=" + Md5v5 + "&ic_url=" + HttpUtility.UrlEncode(strurl);

                Response.Redirect(strurl3);
                Response.End();
            }
            else
            {
                string strurl = BaseConfig.VirtualPath + "index.aspx";
                Response.Redirect(strurl);
                Response.End();
            }
        }
    }
}
