/*
 * Lets a signed-in member change their password. On postback the button handler loads the member's
 * stored hash and compares it with the MD5 of the typed old password. It then saves the MD5 of the
 * new password and, depending on configuration, syncs it to an API by redirect, sends an SMS and
 * sends an email. Page_Load sets the "OldPass" ViewState entry on every request, and the handler
 * only checks that the entry exists. ReadXmlString and GetRequestText are text helpers for pulling
 * an XML element value and fetching a URL body.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Text;


using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;
using System.Text.RegularExpressions;
using Resources;
namespace BrineRio.NewMember
{
    public partial class User_Password_Manage : BrineRio.Web.UI.MemberPage
    {

        #region MyRegion
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, so the key always exists by the time btnChgPsw_Click checks
            // it for null.
            if (this.ViewState["OldPass"] == null)
            {
                this.ViewState["OldPass"] = "";
            }
            if (!IsPostBack)
            {
                InitPage();
            }
        }
        private void InitPage()
        {
            try
            {
                // Any lookup failure is swallowed by the empty catch below, and the page still
                // renders normally.
                DataTable dt = DatabaseProvider.GetInstance().GetUserByName(this.LoginID);
                if (dt != null || dt.Rows.Count >= 0)
                {
                    DataRow dr = dt.Rows[0];
                    this.ViewState["OldPass"] = "";
                }

            }
            catch
            {
            }
        }
        #endregion

        protected void btnChgPsw_Click(object sender, EventArgs e)
        {
            string OldPass = "";
            string OldPassTemp = "";
            string newPass = "";
            try
            {
                if (this.ViewState["OldPass"] == null)
                {
                    utils.JsAlert(transJsContent(lblOldWrong.Text));
                    return;
                }
                else
                {
                    DataTable dtUser = DatabaseProvider.GetInstance().GetUserByName(this.LoginID);
                    // The Password column holds an MD5 hash, so it is compared against utils.MD5
                    // of the trimmed input rather than the raw text; " abc " and "abc" therefore
                    // match the same stored value.
                    OldPass = dtUser.Rows[0]["Password"].ToString();
                }
                OldPassTemp = utils.MD5(this.txtOldPass.Text.Trim());
                newPass = utils.MD5(this.txtPass01.Text.Trim());
                if (OldPass != OldPassTemp)
                {
                    utils.JsAlert(transJsContent(lblOldWrong.Text));
                    return;
                }
                // The returned count is not inspected, so the steps below run whether or not a row
                // was updated.
                int iRes = DatabaseProvider.GetInstance().UpdateUserPass(this.LoginID, newPass);
                // When API sync is enabled this redirects and ends the response. In that case the
                // SMS, email and success alert below are not reached in this request, and the
                // browser goes to InfoCenterApi.aspx instead.
                ModifyApiPass();
                #region 短信内容添加
                try
                {
                    // Row "2" governs SMS; it is sent only when IsOk is "1". The array order is
                    // login, template id, template text, then the plain new password.
                    DataTable dt = DatabaseProvider.GetInstance().GetIndexgetIsOk("2");
                    if (dt.Rows[0]["IsOk"].ToString() == "1")
                    {
                        BrineRio.MobleSend.IMobleSend sendProcess = BrineRio.MobleSend.MobleSend.GetInstance("Registration");
                        string[] dateText = new string[] { this.LoginID, "2", dt.Rows[0]["InfoCont"].ToString(), this.txtPass01.Text };
                        sendProcess.ProcessMobleContent(dateText);
                    }
                }
                catch (Exception ex)
                {
                    // The password is already saved at this point, so an SMS failure only writes
                    // its message into the page, and the email step still runs.
                    HttpContext.Current.Response.Write(ex.Message.ToString());
                }

                #endregion

                #region 邮件内容添加

                DataTable dtEmail = DatabaseProvider.GetInstance().GetEmailContentSearch("4");

                // An email is sent only when template "4" exists and its IsAct flag is "1";
                // otherwise this step is skipped silently.
                if (dtEmail != null && dtEmail.Rows.Count > 0 && dtEmail.Rows[0]["IsAct"].ToString() == "1")
                {

                    BrineRio.EmailSend.ISendProvider emailProcess = BrineRio.EmailSend.MailSend.GetInstance("Member");
                    string[] dateEmail = new string[] { this.LoginID, "4", this.txtPass01.Text.Trim() };
                    string EmailResult = emailProcess.ProcessMailContent(dateEmail, DatabaseProvider.GetInstance().GetEmailConfigDefault());
                }
                #endregion


                // Shows the success text and then reloads this page, so the form comes back empty.
                utils.JsAlert(transJsContent(lblSuccess.Text), "User_Password_Manage.aspx");

            }
            catch
            {
            }

        }

        #region 同步到Api
        private void ModifyApiPass()
        {
            //找到系统设置表
            BaseConfig config = (BaseConfig)DatabaseProvider.GetInstance().ReadBaseConfig();
            string erpConfigPath = Server.MapPath(BaseConfig.VirtualPath + "config/ApiConfig.config");
            string[] erpConfigData = new string[3];
            bool erpOpen = true;
            //对Erpconfig文件是否存在和是否开启进行验证
            if (System.IO.File.Exists(erpConfigPath))
            {
                string erpConfigText = System.IO.File.ReadAllText(erpConfigPath, System.Text.Encoding.UTF8);
                // The config file holds '$'-separated fields, and the third one switches sync on.
                // For example, "a$b$1" gives erpOpen true and "a$b$0" gives false.
                erpConfigData = erpConfigText.Split('$');
                if (erpConfigData[2] == "1")
                {
                    erpOpen = true;
                }
                else
                {
                    erpOpen = false;
                }
            }
            else
            {
                erpOpen = false;
            }

            if (erpOpen)
            {

                //api连接时用于验证api信息的返回地址，管控api生成这个url的加密字符串，以验证数据的合法性
                string backurl = BaseConfig.VirtualPath + "member/User_Password_Manage.aspx";
                //api连接时用于验证api信息的验证码，管控api生成这个url的加密字符串，以验证数据的合法性
                string erpsecretCode = utils.MD5("YOUR_API_SECRET");
                //组合管控admin登陆界面连接
                string posturl = utils.GetTrueUrl() + BaseConfig.VirtualPath + "member/InfoCenter/InfoCenterApi.aspx?action=updatepwd&ic_app=BrineRio&ic_key=User&username=" + HttpUtility.UrlEncode(LoginID) + "&password=" + utils.MD5(txtPass01.Text.Trim()) + "&ic_code=" + erpsecretCode + "&ic_url=" + HttpUtility.UrlEncode(backurl);
                // The URL carries the URL-encoded login, the MD5 of the new password, the MD5 code
                // and the URL-encoded return path to this page.
                HttpContext.Current.Response.Redirect(posturl);
                HttpContext.Current.Response.End();
            }
        }
        #endregion


        #region 公共方法
        /// <summary>
        /// 读取xml格式的特定节点内容
        /// </summary>
        /// <param name="tag">节点名称</param>
        /// <param name="content">xml原文</param>
        /// <returns></returns>
        private string ReadXmlString(string tag, string content)
        {
            // The pattern needs a space after the tag name, so only elements with at least one
            // attribute match. With tag "code", the text <code id="x">42</code> yields "42", but
            // <code>42</code> yields "". Content containing nested tags also yields "".
            Regex xmlRegex = new Regex("<" + tag + " [^>]*>([^<>]*)</" + tag + ">", RegexOptions.IgnoreCase);
            string returnText = string.Empty;
            returnText = xmlRegex.Match(content).Groups[1].ToString();
            return returnText;
        }
        /// <summary>
        /// 发送请求不返回json串
        /// </summary>
        /// <param name="url"></param>
        private string GetRequestText(string url)
        {
            System.IO.StreamReader myReader = null;
            System.IO.StreamWriter myWriter = null;
            Encoding encoding = Encoding.GetEncoding("utf-8");
            System.Net.WebRequest objRequest = null;
            System.Net.WebResponse objResponse = null;
            objRequest = System.Net.WebRequest.Create(url);
            string resultText = "";
            try
            {
                // Any failure while requesting or reading leaves resultText as "", so callers
                // cannot tell an error from an empty body.
                objResponse = objRequest.GetResponse();
                myReader = new System.IO.StreamReader(objResponse.GetResponseStream(), encoding);
                resultText = myReader.ReadToEnd();
            }
            catch (Exception e)
            {
                resultText = "";
            }
            return resultText;
        }
        #endregion

    }
}
