/*
 * Runs a step-by-step web installer as one page: each button click hides the current panel and
 * shows the next, from the licence text through the environment checks, remote verification,
 * database details and admin account to a final contact form. Page_Load first answers status polls
 * (the act parameter) and callbacks from the remote verification server (the from parameter). The
 * marker files send1.tmp, send2.tmp, send3.tmp, verify.txt, verify1.txt and ok.tmp in the install
 * folder are the state shared between those separate requests, and btnStep4_Click deletes them
 * once setup is done. The install.lock file written by the last step makes later requests that
 * reach CheckIsInstall stop with a message.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls.Expressions;
using System.Xml;
using System.Net;
using System.Text;
using System.Web.Profile;
using System.Data.SqlClient;
using System.IO;
using System.Data.OleDb;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Config.Provider;
using BrineRio.Install;
using BrineRio.Template;
namespace BrineRio.Install
{
    /// <summary>
    /// Implements IRequiresSessionState so session state is loaded for this page; the wizard itself
    /// keeps its progress in panel visibility and marker files.
    /// </summary>
    public class index : System.Web.UI.Page, IRequiresSessionState
    {
        #region 控件
        protected Panel Panel_1;
        protected Panel Panel_6;
        protected Label lbBin;
        protected Label lbConfig;
        protected Label lbHtml;
        protected Label lbImages;
        protected Label lbTemp;
        protected Label lbTemplate;
        protected Label lbUploadFile;
        protected Label lbInstall;
        protected Label lbDataBase;
        protected Label lbWeb;
        protected Label lbBrineRio;
        protected Label lbJmail;
        protected Panel Panel_2;
        protected Label lbServerVerify;
        protected Panel Panel_5;
        protected RadioButtonList rblDataBase;
        protected TextBox TextBox1;
        protected TextBox TextBox2;
        protected TextBox TextBox3;
        protected TextBox TextBox4;
        protected Button TestConnect;
        protected Label lbDBStatus;
        protected RadioButtonList rblInstallData;
        protected Panel Panel_3;
        protected TextBox txtVirtualPath;
        protected TextBox txtAdminPath;
        protected TextBox txtAdminName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtAdminPass;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox txtAdminEmail;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected Panel Panel_4;
        protected Label lbInstallStatus;
        protected TextBox tbPhone;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected TextBox tbQQ;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected Panel Panel_7;
        protected Label lbOver;
        protected Panel Panel_8;
        protected Button NextStep;
        protected Button NextStep_6;
        protected Button NextStep_2;
        protected Button NextStep_5;
        protected Button NextStep_3;
        protected Button NextStep_4;
        protected Button NextStep_7;
        protected HtmlInputButton NextStep_8;
        protected HtmlForm form1;
        #endregion

        /// <summary>
        /// Opened and closed by ModifyAdmin; ExecuteSql and ExecuteSqlString use it without opening
        /// it, so they only work between that Open and Close.
        /// </summary>
        private SqlConnection myDbSqlConnection;

        #region 属性
        /// <summary>
        /// Reset on every request and filled in by Page_Load, because fields do not survive
        /// postbacks; every remote request URL is built from it.
        /// </summary>
        string baseverifyurl = string.Empty;
        string TheUrl = string.Empty;
        /// <summary>
        /// Application path with the installer page stripped, lowercased, e.g.
        /// "/Shop/Install/index.aspx" gives "/shop/".
        /// </summary>
        string pathinfo = string.Empty;

        #endregion
        #region 公共属性
        /// <summary>
        /// Gets the application instance.
        /// </summary>
        /// <value>The application instance.</value>
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Gets the profile.
        /// </summary>
        /// <value>The profile.</value>
        protected new DefaultProfile Profile
        {
            get { return ((DefaultProfile)(Context.Profile)); }
        }
        #endregion

        /// <summary>
        /// Rebuilt from scratch by GetDataBaseStatus (query string values), ModifyAdmin and
        /// CreateDateBase (TextBox values) before each use.
        /// </summary>
        string ConnectDbString = string.Empty;

        #region (事件)页面加载
        /// <summary>
        /// Order matters: polls are answered and ended first, the lock check comes next, and the
        /// URL fields are set before GetServerRequest and the click handlers, which all read them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // For a recognised act value, outHtml ends the response here, so nothing below runs
            // for a poll.
            GetAjaxRequest();
            string act = utils.BrineRioRequest("from");
            if (act != "serverdown")
            {
                // The serverdown callback skips the lock check so the remote server can still
                // deliver its result.
                CheckIsInstall();
            }

            baseverifyurl = "verify.vendor.example";

            string patt = "http://(?<domain>[^\\/]*)";
            TheUrl = System.Text.RegularExpressions.Regex.Match(HttpContext.Current.Request.Url.ToString(), patt).Groups[1].ToString();
            // Lowercased before Replace, so a mixed-case "/Install/Index.aspx" path is still
            // stripped.
            pathinfo = Request.Path.ToLower().Replace("install/index.aspx", "");

            GetServerRequest();
        }
        #endregion

        #region (方法)获取AJAX请求
        /// <summary>
        /// Each status poll is answered only from which marker files exist; an unknown or empty act
        /// falls through and the page renders normally.
        /// </summary>
        private void GetAjaxRequest()
        {
            string act_type = utils.BrineRioRequest("act");
            switch (act_type)
            { 
                case "firstcheck":

                    // send1.tmp is written by ServerVerify once the first request is sent;
                    // verify.txt appears when the server calls back with from=server.
                    if (!File.Exists(Server.MapPath("send1.tmp")))
                    {

                        outHtml("正在与远程服务器建立连接");
                    }
                    else if (File.Exists(Server.MapPath("verify.txt")))
                    {
                        outHtml("服务器连接成功");
                    }
                    else
                    {
                        outHtml("服务器连接请求已发送，等待服务器的回复");
                    }
                    break;
            
                case "secondcheck":
                    // send2.tmp is written by GetServerRequest after the server callback;
                    // verify1.txt appears on the serverdown callback. The missing and the pending
                    // case both report that the request is waiting.
                    if (!File.Exists(Server.MapPath("send2.tmp")))
                    {

                        outHtml("服务器域名验证请求已发送，等待服务器的回复");
                    }
                    else if (File.Exists(Server.MapPath("verify1.txt")))
                    {
                        outHtml("服务器域名验证通过");
                    }
                    else
                    {
                        outHtml("服务器域名验证请求已发送，等待服务器的回复");
                    }

                    break;

                case "thirdcheck":
                    // send3.tmp and ok.tmp are both written by the serverdown callback, so in
                    // practice the two files appear together.
                    if (!File.Exists(Server.MapPath("send3.tmp")))
                    {

                        outHtml("正在下载您的授权文件");
                    }
                    else if (File.Exists(Server.MapPath("ok.tmp")))
                    {
                        outHtml("授权文件下载完毕");
                    }
                    else
                    {
                        outHtml("正在下载您的授权文件");
                    }
                    break;

                // Returns the table-creation progress as a bare percentage number.
                case "database":
                    GetDataBaseStatus();
                    break;
            }
        }
        #endregion

        #region (方法)获取数据库导入状态
        /// <summary>
        /// Rebuilds the connection string from query values str1 to str4 and counts user tables
        /// created after the time in str5. The count is read against a fixed total of 154 tables.
        /// </summary>
        private void GetDataBaseStatus()
        {
            // Page_Load's lock check has not run yet when a poll is dispatched, so this poll
            // repeats it.
            CheckIsInstall();
            string start = string.Empty;
            // Falls back to the current time when str5 is absent; then only tables created after
            // this moment are counted.
            start = utils.BrineRioRequest("str5", DateTime.Now.ToString());

            ConnectDbString = "Data Source="+utils.BrineRioRequest("str1")+";";
            ConnectDbString = ConnectDbString + "Initial Catalog="+utils.BrineRioRequest("str2")+";";
            ConnectDbString += "Persist Security Info=True;";
            ConnectDbString = ConnectDbString + "User ID="+utils.BrineRioRequest("str3")+";";
            ConnectDbString = ConnectDbString + "Password="+utils.BrineRioRequest("str4")+"";

            string sql_str = "";
            // getSqlVersion opens its own connection; a version string containing "2005" selects
            // the sys.sysobjects query, any other the legacy sysobjects query with its xtype
            // column.
            if (getSqlVersion(ConnectDbString).IndexOf("2005")==-1)
                sql_str = "SELECT COUNT(*) FROM sysobjects WHERE (xtype = 'U') AND name <> 'dtproperties' AND crdate > @start";
            else
                sql_str = "SELECT COUNT(*) FROM sys.sysobjects WHERE (type = 'U') AND name <> 'sysdiagrams' AND crdate > @start";
            using (SqlConnection myConnection1 = new SqlConnection(ConnectDbString))
            {
                myConnection1.Open();
                string tbCount = string.Empty;
                using (SqlCommand myCommand1 = new SqlCommand())
                {
                    myCommand1.Connection = myConnection1;
                    myCommand1.CommandText = sql_str;
                    // Passed as a string parameter, so SQL Server converts it for the comparison
                    // with crdate and the text must be in a format the server can read as a date.
                    myCommand1.Parameters.AddWithValue("@start", start);
                    tbCount = myCommand1.ExecuteScalar().ToString();
                }

                // Example: 77 tables gives 77 / 154 * 100 = 50; the cast truncates, so 100 tables
                // gives 64, and more than 154 tables gives over 100.
                int baifenbi = (int)((float.Parse(tbCount) / 154) * 100);



                outHtml(baifenbi.ToString());
            }
        }
        #endregion
        #region (方法)输出HTML
        /// <summary>
        /// Response.End stops the request, so any caller's code after outHtml never runs.
        /// </summary>
        private void outHtml(string str)
        {
            Response.Write(str);
            Response.End();
        }
        #endregion
        #region (方法)检查是否是安装
        /// <summary>
        /// Called both from Page_Load and from the database poll; ends the response with a message
        /// while install.lock exists.
        /// </summary>
        private void CheckIsInstall()
        {
            if (System.IO.File.Exists(Server.MapPath("install.lock")))
            {
                HttpContext.Current.Response.Write("请手动删除install文件夹下的install.lock来进行安装");
                HttpContext.Current.Response.End();
            }
        }
        #endregion

        /// <summary>
        /// BeginRead asks for up to this many bytes into state.BufferRead from offset 0, so that
        /// buffer must be at least this long.
        /// </summary>
        const int BUFFER_SIZE = 1024;

        #region (方法)下载登陆回发过来的文件
        /// <summary>
        /// Completion callback for an asynchronous download: it ends the response, keeps the
        /// response and its stream in the RequestState, and starts the read loop in ReadCallBack.
        /// </summary>
        protected void BeginDownLoad(IAsyncResult asynchronousResult)
        {
            RequestState state = (RequestState)asynchronousResult.AsyncState;
            HttpWebRequest request = state.request;
            state.response = (HttpWebResponse)request.EndGetResponse(asynchronousResult);
            Stream responseStream = state.response.GetResponseStream();
            state.streamResponse = responseStream;

            IAsyncResult readResult = responseStream.BeginRead(state.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), state);
        }

        /// <summary>
        /// Static, so it does not touch the page. Each call takes one chunk and either queues the
        /// next read with the same state or, when the stream is exhausted, writes the collected
        /// text out. Any exception is swallowed, which leaves OKPath unwritten.
        /// </summary>
        private static void ReadCallBack(IAsyncResult asyncResult)
        {
            try
            {
                RequestState state1 = (RequestState)asyncResult.AsyncState;
                Stream responseStream = state1.streamResponse;
                int read = responseStream.EndRead(asyncResult);

                if (read > 0)
                {
                    // Each chunk is decoded as UTF-8 and appended to the shared StringBuilder
                    // before the next read is started.
                    state1.requestData.Append(Encoding.UTF8.GetString(state1.BufferRead, 0, read));
                    IAsyncResult asynchronousResult = responseStream.BeginRead(state1.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), state1);
                    return;
                }
                else
                {
                    string _result = state1.requestData.ToString();
                    // The content file is written before the OK marker, so anything waiting for
                    // OKPath finds the complete file.
                    File.WriteAllText(state1.FilePath, _result);
                    File.WriteAllText(state1.OKPath, "");
                    responseStream.Close();
                }
            }
            catch
            {
            }
        }
        #endregion
        #region (方法)获取服务器发送过来的请求
        /// <summary>
        /// Handles the two server callbacks. For serverdown it only writes marker files and
        /// returns. For server it stores the verify code and replies to the server with act=back,
        /// and any other from value does nothing.
        /// </summary>
        private void GetServerRequest()
        {
            string act = utils.BrineRioRequest("from");
            string verifycode = utils.BrineRioRequest("verifycode");
            if (act == "serverdown")
            {
                File.WriteAllText(Server.MapPath("verify1.txt"), "");
                // The download URL is only recorded in send3.tmp; nothing is fetched here.
                string weburl = "http://verify.vendor.example/" + utils.BrineRioRequest("downurl");
                File.WriteAllText(Server.MapPath("ok.tmp"), "brinerio");
                File.WriteAllText(Server.MapPath("send3.tmp"), weburl);
                return;
            }
            else if (act == "server")
            {
                File.WriteAllText(Server.MapPath("verify.txt"), verifycode);
            }
            else
            {
                return;
            }
            // Echoes the host, path and verify code back to the server; the values are added as
            // they are, without URL encoding.
            string requestUrl = "http://" + baseverifyurl + "/verify.aspx?act=back&url=" + TheUrl+"&path="+pathinfo+"&verifycode="+verifycode;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUrl);
            // Fire-and-forget: RespCallback is empty, so the response is never read.
            request.BeginGetResponse(new AsyncCallback(RespCallback), new object());
            // Written after the request is started; this is what the secondcheck poll waits for.
            File.WriteAllText(Server.MapPath("send2.tmp"), "1");
        }
        #endregion
        #region (方法)验证安装环境
        /// <summary>
        /// Write access is tested on nine folders, then read-write access on two config files, then
        /// the mail component. Any folder or file failure disables NextStep_2.
        /// </summary>
        private void VerifyInstall()
        {
            string str = "Bin|Config|Html|Images|Temp|Template|UploadFile|Install|DataBase";
            string[] arr = str.Split('|');
            for (int i = 0; i < arr.Length; i++)
            {
                // PermissionCheck finds its label as "lb" + folder name, so each name here needs a
                // matching label field, e.g. "Bin" uses lbBin.
                PermissionCheck(arr[i]);
            }
            FilePermissionCheck("Web");
            FilePermissionCheck("BrineRio");
            JmailCheck();
            
        }

        /// <summary>
        /// 文件访问权限判断
        /// </summary>
        private void FilePermissionCheck(string str)
        {
            // Reads the whole file and writes the same text back, so the content is unchanged and
            // only write access is tested. "Web" maps to ../Web.Config and label lbWeb.
            string url = Server.MapPath("../" + str + ".Config");
            Label lb = (Label)Page.FindControl("lb" + str);
            try
            {
                string xmlstr = string.Empty;
                xmlstr = File.ReadAllText(url);
                File.WriteAllText(url, xmlstr);
                lb.Text = "验证通过";
                lb.Style.Add("color", "green");
            }
            catch
            {
                lb.Text = "验证失败";
                lb.Style.Add("color", "red");
                NextStep_2.Enabled = false;
                NextStep_2.Text = "您的安装环境不满足条件，无法继续安装";
            }
        }
        #endregion

        #region (方法)服务器验证权限
        private void ServerVerify()
        {
            string action = TheUrl;
            string requestUrl = "http://" + baseverifyurl + "/verify.aspx?act=first&path=" + pathinfo + "&url=" + action;
            if (TheUrl.ToLower().IndexOf("localhost") == 0 || TheUrl.ToLower().IndexOf("192.168") == 0 || TheUrl.ToLower().IndexOf("172.16") == 0 || TheUrl.ToLower().IndexOf("127.0.0.1") == 0)
            {
                SkipVerify();
                return;
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUrl);
            request.BeginGetResponse(new AsyncCallback(RespCallback), new object());
            File.WriteAllText(Server.MapPath("send1.tmp"), requestUrl);
        }

        /// <summary>
        /// Shared empty completion callback for all fire-and-forget requests; EndGetResponse is
        /// never called.
        /// </summary>
        static void RespCallback(IAsyncResult ar)
        {

        }
        #endregion

        #region (方法)Jmail验证
        /// <summary>
        /// Server.CreateObject throws when the COM ProgID is not registered. Unlike the folder and
        /// file checks, a failure here only changes the label and does not block the next step.
        /// </summary>
        private void JmailCheck()
        {

            try
            {
                Server.CreateObject("JMail.SMTPMail");
                lbJmail.Text = "已安装";
                lbJmail.Style.Add("color", "green");
            }
            catch
            {
                lbJmail.Text = "未安装";
                lbJmail.Style.Add("color", "red");

            }

        }
        #endregion
        #region (方法)文件夹验证

        /// <summary>
        /// 写入文件进行验证
        /// </summary>
        /// <param name="str">文件夹名</param>
        private void PermissionCheck(string str)
        {
            // Writes Verify.tmp and deletes it again; if the write works but the delete fails, the
            // file stays behind and the check still fails.
            string url = Server.MapPath("../" + str + "/Verify.tmp");
            Label lb = (Label)Page.FindControl("lb" + str);
            try
            {
                File.WriteAllText(url, "test");
                File.Delete(url);
                lb.Text = "验证通过";
                lb.Style.Add("color", "green");
            }
            catch
            {
                lb.Text = "验证失败";
                lb.Style.Add("color", "red");
                NextStep_2.Enabled = false;
                NextStep_2.Text = "您的安装环境不满足条件，无法继续安装";
            }
        }
        #endregion
        #region (事件)点击许可协议按钮

        /// <summary>
        /// Licence accepted: moves on to the environment check panel.
        /// </summary>
        protected void btnStep1_Click(object sender, EventArgs e)
        {
            Panel_1.Visible = false;
            Panel_6.Visible = true;
            NextStep.Visible = false;
            NextStep_6.Visible = true;
        }
        #endregion
        #region (事件)点击信Panel_6按钮(安装环境检测结果)
        /// <summary>
        /// VerifyInstall fills in the check labels and may disable NextStep_2, which is the button
        /// shown when this step completes.
        /// </summary>
        protected void btnStep6_Click(object sender, EventArgs e)
        {
            Panel_1.Visible = false;
            Panel_6.Visible = false;
            Panel_2.Visible = true;
            VerifyInstall();
            if (NextStep.Enabled == true)
            {
                NextStep.Visible = false;
                NextStep_6.Visible = false;
                NextStep_2.Visible = true;
            }
        }
        #endregion
        #region (事件)点击跳过远程验证按钮

        protected void btnStep5_Click(object sender, EventArgs e)
        {
            SkipVerify();
        }

        /// <summary>
        /// Jumps straight to the database panel; used both by the skip button and by ServerVerify
        /// for local hosts.
        /// </summary>
        private void SkipVerify()
        {
            Panel_1.Visible = false;
            Panel_2.Visible = false;
            Panel_6.Visible = false;
            Panel_5.Visible = false;
            Panel_3.Visible = true;
            NextStep.Visible = false;
            NextStep_2.Visible = false;
            NextStep_6.Visible = false;
            NextStep_5.Visible = false;
            NextStep_3.Visible = true;
        }
        #endregion
        #region (事件)点击来安装检测结果按钮及开始远程验证

        /// <summary>
        /// The panels are set before ServerVerify is called, so on a local host SkipVerify's later
        /// visibility changes win.
        /// </summary>
        protected void btnStep2_Click(object sender, EventArgs e)
        {
            Panel_1.Visible = false;
            Panel_2.Visible = false;
            Panel_5.Visible = true;
            NextStep.Visible = false;
            NextStep_2.Visible = false;
            NextStep_5.Visible = true;
            ServerVerify();

        }
        #endregion
        #region (事件)下一步
        /// <summary>
        /// Refuses to advance while the database cannot be reached; otherwise it moves to the admin
        /// panel and prefills the virtual path, e.g. "/shop/install/index.aspx" becomes "/shop/".
        /// </summary>
        protected void btnStep3_Click(object sender, EventArgs e)
        {
            if (!CheckConnect())
            {
                lbDBStatus.Text = "连接失败!";
                lbDBStatus.Style.Add("color", "red");
                return;
            }

            Panel_1.Visible = false;
            Panel_2.Visible = false;
            Panel_3.Visible = false;
            Panel_4.Visible = true;
            NextStep.Visible = false;
            NextStep_2.Visible = false;
            NextStep_3.Visible = false;
            NextStep_4.Visible = true;
            txtVirtualPath.Text = Request.Path.Replace("install/index.aspx", "");
        }
        #endregion
        #region (事件)安装完成进入首页
        protected void btnStep7_Click(object sender, EventArgs e)
        {
            // Written first, so from now on requests that reach CheckIsInstall stop with the lock
            // message.
            File.WriteAllText(Server.MapPath("install.lock"), "");
            lbOver.Text = "安装成功,点击完成进入后台登陆页面";
            NextStep_7.Visible = false;
            NextStep_8.Visible = true;
            Panel_7.Visible = false;
            Panel_8.Visible = true;

            // Sends the contact details; the response is not read.
            string requestUrl = "http://" + baseverifyurl + "/verify.aspx?act=update&phone=" + tbPhone.Text + "&qq=" + tbQQ.Text + "&url="+TheUrl;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUrl);
            request.BeginGetResponse(new AsyncCallback(RespCallback), new object());

            if (txtAdminPath.Text != "")
            {
                // Step 4 renamed the weblogin folder to txtAdminPath, so the login link follows
                // that name.
                NextStep_8.Attributes.Add("onclick", "window.location.href='../" + txtAdminPath.Text + "/login.aspx'");
            }
            else
            {
                NextStep_8.Attributes.Add("onclick", "window.location.href='../weblogin/login.aspx'");
            }

            string bbsConfig = Server.MapPath("../bbs/config/api.config");
            string brinerioDiscuzConfig = Server.MapPath("../config/ApiConfig.config");
            string bbsFile = Server.MapPath("../DNT.config");

            // The bbs files are only patched when api.config exists; the other two files are then
            // read without a check, so they must exist as well.
            if (File.Exists(bbsConfig))
            {
                string bbsconfigString = File.ReadAllText(bbsConfig);
                // Replaces a fixed host string with the current host in both API config files.
                bbsconfigString = bbsconfigString.Replace("192.168.1.186", TheUrl);
                File.WriteAllText(bbsConfig, bbsconfigString);


                bbsconfigString = File.ReadAllText(brinerioDiscuzConfig);
                bbsconfigString = bbsconfigString.Replace("192.168.1.186", TheUrl);
                File.WriteAllText(brinerioDiscuzConfig, bbsconfigString);


                bbsconfigString = File.ReadAllText(bbsFile);
                string sqlconnectionStr = "";
                sqlconnectionStr = sqlconnectionStr + "Data Source=" + TextBox1.Text + ";";
                sqlconnectionStr = sqlconnectionStr + "Initial Catalog=" + TextBox2.Text + ";";
                sqlconnectionStr += "Persist Security Info=True;";
                sqlconnectionStr = sqlconnectionStr + "User ID=" + TextBox3.Text + ";";
                sqlconnectionStr = sqlconnectionStr + "Password=" + TextBox4.Text + "";
                // The connection string is swapped only where the exact literal is present;
                // otherwise the file is written back unchanged.
                bbsconfigString = bbsconfigString.Replace("Data Source=192.168.1.186;User ID=sa;Password=123456;Initial Catalog=BrineRioDiscuzNT;Pooling=true", sqlconnectionStr);
                File.WriteAllText(bbsFile, bbsconfigString);


            }
        }
        #endregion
        #region (事件)安装完成进入首页
        /// <summary>
        /// Empty: NextStep_8 is a client-side button that navigates through the onclick set in step
        /// 7.
        /// </summary>
        protected void btnStep8_Click(object sender, EventArgs e)
        {

        }
        #endregion
        #region (事件)点击创建数据库及其修改连接字符串
        /// <summary>
        /// Does the actual setup in order: path check, server notice, SQL script, admin account,
        /// folder rename, site config, Web.Config connection string, marker cleanup, and template
        /// cache. Earlier steps are not undone when a later one throws.
        /// </summary>
        protected void btnStep4_Click(object sender, EventArgs e)
        {

            // An admin path that resolves outside the site root, e.g. "../other", makes the step
            // return with no message.
            if (txtAdminPath.Text != "" && !IsInsideSiteRoot(Server.MapPath("../" + txtAdminPath.Text)))
            {
                return;
            }

            string version=string.Empty;
            if (File.Exists(Server.MapPath("../config/BrineRioBuild.ver")))
            {
                version = File.ReadAllText(Server.MapPath("../config/BrineRioBuild.ver"));
            }
            string action = TheUrl;
            string requestUrl = "http://" + baseverifyurl + "/verify.aspx?act=update&email=" + txtAdminEmail.Text + "&path=" + pathinfo + "&version=" + version + "&url=" + action;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUrl);
            request.BeginGetResponse(new AsyncCallback(RespCallback), new object());
            //数据库操作
            if (rblDataBase.Text == "MsSql")
            {
                // Value "1" installs an empty database; any other choice loads the example data.
                // For Access no script runs.
                if (rblInstallData.SelectedValue == "1")
                {
                    CreateDateBase("data/empty.sql");
                }
                else
                {
                    CreateDateBase("data/example.sql");
                }
            }
            //修改表中默认的管理员名及密码
            ModifyAdmin();
            //修改目录名
            string old_weblogin = Server.MapPath("../weblogin");
            string new_weblogin = Server.MapPath("../" + txtAdminPath.Text + "");

            if (txtAdminPath.Text != "")
            {
                // If the target folder already exists, weblogin is not moved.
                if (!Directory.Exists(new_weblogin))
                {
                    Directory.Move(old_weblogin, new_weblogin);
                }
            }
            //修改V5ShopConfing.Config和Web。Config文件
            //修改V5ShopConfing.Config
            string baseConfigFilePath = Server.MapPath("../BrineRio.Config");
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(baseConfigFilePath);
            // SelectSingleNode returns null when an element is missing, so BrineRio.Config must
            // contain VirtualPath, Dbtype and, when an admin path is given, Language, or InnerText
            // throws.
            XmlNode xNode = xmldoc.SelectSingleNode("BaseConfigInfo/VirtualPath");
            xNode.InnerText = txtVirtualPath.Text;
            xNode = xmldoc.SelectSingleNode("BaseConfigInfo/Dbtype");
            xNode.InnerText = rblDataBase.Text;
            if (txtAdminPath.Text != "")
            {
                XmlNode xNode2 = xmldoc.SelectSingleNode("BaseConfigInfo/Language");
                // The Language node is given the admin folder name.
                xNode2.InnerText = txtAdminPath.Text;
            }
            xmldoc.Save(baseConfigFilePath);

            //修改Web.Config

            string connectionString = string.Empty;
            if (rblDataBase.Text == "MsSql")
            {
                connectionString = connectionString + "Data Source=" + TextBox1.Text + ";";
                connectionString = connectionString + "Initial Catalog=" + TextBox2.Text + ";";
                connectionString += "Persist Security Info=True;";
                connectionString = connectionString + "User ID=" + TextBox3.Text + ";";
                connectionString = connectionString + "Password=" + TextBox4.Text + "";
            }
            else
            {
                string connectPath = string.Empty;
                // The Access database file is the same path that CheckConnect and ModifyAdmin use.
                connectPath = Server.MapPath("../database/#v5shopdb.config");
                connectionString += "Provider = Microsoft.Jet.OLEDB.4.0 ; Data Source = " + connectPath;
            
            }

            string webConfigFilePath = Server.MapPath("../Web.Config");
            xmldoc = new XmlDocument();
            xmldoc.Load(webConfigFilePath);

            XmlNode cNode = xmldoc.SelectSingleNode("configuration/connectionStrings");
            // Only the first existing DefaultString entry is removed before the new one is
            // appended.
            XmlNode xNode1 = cNode.SelectSingleNode("add[@name='DefaultString']");
            if (xNode1 != null)
            {
                cNode.RemoveChild(xNode1);
            }
            xNode = xmldoc.SelectSingleNode("configuration/connectionStrings");

            XmlElement element = xmldoc.CreateElement("add");
            element.SetAttribute("name", "DefaultString");
            element.SetAttribute("connectionString", connectionString);
            if (rblDataBase.Text == "MsSql")
            {
                element.SetAttribute("providerName", "System.Data.SqlClient");
            }
            else
            {
                element.SetAttribute("providerName", "System.Data.OleDb");
            }
            xNode.AppendChild(element);

            XmlNode dConfiguration=xmldoc.SelectSingleNode("configuration/dataConfiguration");
            // Requires a dataConfiguration element with a defaultDatabase attribute in Web.Config;
            // otherwise this line throws before the save.
            dConfiguration.Attributes["defaultDatabase"].Value = "DefaultString";
            xmldoc.Save(webConfigFilePath);

            // File.Delete does not throw for a missing file, so this cleanup also works when
            // verification was skipped.
            File.Delete(Server.MapPath("send1.tmp"));
            File.Delete(Server.MapPath("send2.tmp"));
            File.Delete(Server.MapPath("send3.tmp"));
            File.Delete(Server.MapPath("ok.tmp"));
            File.Delete(Server.MapPath("verify.txt"));
            File.Delete(Server.MapPath("verify1.txt"));

            // Runs after BrineRio.Config has been saved, since CreateAspx reads its settings
            // through BaseConfigInfoProvider.
            DeleteCacheFile();


            Panel_1.Visible = false;
            Panel_2.Visible = false;
            Panel_6.Visible = false;
            Panel_5.Visible = false;
            Panel_3.Visible = false;
            Panel_4.Visible = false;
            Panel_7.Visible = true;
            NextStep.Visible = false;
            NextStep_2.Visible = false;
            NextStep_6.Visible = false;
            NextStep_5.Visible = false;
            NextStep_3.Visible = false;
            NextStep_4.Visible = false;
            NextStep_7.Visible = true;
            lbInstallStatus.Text = "为了方便我们为您及时提供优良的升级服务，请正确的填写您的联系信息。此服务完全免费，且仅面向中国移动和中国联通手机用户。<br><br>隐私保护: V5SHOP郑重承诺，不会将您的手机信息以任何方式提供给第三方。 <br><br>";
        }
        #endregion

        /// <summary>
        /// The root gets exactly one trailing separator before the prefix test, so for root
        /// C:\site\ the path C:\site2 does not match, C:\site\admin does, and the root itself
        /// (trimmed to C:\site) does not. The comparison ignores case.
        /// </summary>
        private bool IsInsideSiteRoot(string physicalPath)
        {
            string root = Path.GetFullPath(Server.MapPath("../")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(physicalPath).TrimEnd(Path.DirectorySeparatorChar);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        #region 清空缓存
        /// <summary>
        /// 更新模板缓存文件
        /// </summary>
        private void DeleteCacheFile()
        {
            // Delegates to CreateCacheFile.
            CreateCacheFile();
        }
        /// <summary>
        /// 生成指定文件存文件
        /// </summary>
        private void CreateCacheFile()
        {
            // Scans the page folder of the default template and calls CreateAspx for every file
            // whose name contains ".html", e.g. "Index.HTML" becomes "index". A missing folder
            // creates nothing.
            string templatePath = "default";
            templatePath = Server.MapPath("../template/" + templatePath + "/page");
            DirectoryInfo temDir = new DirectoryInfo(templatePath);
            if (temDir.Exists)
            {
                string[] files = Directory.GetFiles(templatePath);
                foreach (string item in files)
                {
                    if (item.ToLower().IndexOf(".html") != -1)
                        CreateAspx(Path.GetFileName(item).ToLower().Replace(".html", ""));
                }
            }
        }
        /// <summary>
        /// 生成静态文件
        /// </summary>
        private void CreateAspx(string pageName)
        {
            // Reads the site config afresh and builds a new XTemplate for each page; the template
            // name comes from configInfo.TemplatePath, not from the folder that CreateCacheFile
            // scanned.
            string shopName = "";
            string webUrl = "";
            string viewMode = "";
            BaseConfigInfo configInfo = BaseConfigInfoProvider.GetRealBaseConfig();
            XTemplate XTemplate = new XTemplate();
            shopName = configInfo.TemplatePath;
            webUrl = configInfo.VirtualPath;
            viewMode = configInfo.ViewMode;
            XTemplate.AspxPath = "../temp";
            XTemplate.TplPath = "../template";
            XTemplate.TplName = shopName;
            XTemplate.HtmlPath = "../cache";
            XTemplate.WebUrl = webUrl;
            // A cache time of 0 is passed on as it is to XTemplate.
            XTemplate.CacheTime = 0;
            XTemplate.ViewMode = viewMode;
            XTemplate.CreateTpl(pageName);

        }
        #endregion

        /// <summary>
        /// The UPDATE has no WHERE clause, so every row in Web_Admin gets the new name and the MD5
        /// of the password. For Access it hands off to ModifyAdminAccess and returns; for MsSql it
        /// opens the shared connection around ExecuteSql.
        /// </summary>
        private void ModifyAdmin()
        {
            string sql = "UPDATE Web_Admin SET [Name] = '" + utils.CheckStr(txtAdminName.Text) + "', Pass = '" + utils.MD5(txtAdminPass.Text) + "'";

            if (rblDataBase.Text == "MsSql")
            {
                ConnectDbString = "Data Source="+TextBox1.Text+";";
                ConnectDbString = ConnectDbString + "Initial Catalog=" + TextBox2.Text + ";";
                ConnectDbString += "Persist Security Info=True;";
                ConnectDbString = ConnectDbString + "User ID=" + TextBox3.Text + ";";
                ConnectDbString = ConnectDbString + "Password=" + TextBox4.Text + "";
            }
            else
            {
                string connectPath = string.Empty;
                connectPath = Server.MapPath("../database/#v5shopdb.config");
                // Set only for symmetry with the MsSql branch; ModifyAdminAccess builds its own
                // connection string.
                ConnectDbString = "Data Source = " + connectPath;
                ModifyAdminAccess(connectPath, sql);
                return;
            }
            myDbSqlConnection = new SqlConnection(ConnectDbString);
            myDbSqlConnection.Open();

            ExecuteSql(sql);
            myDbSqlConnection.Close();
        }
        /// <summary>
        /// 修改Access里面管理员信息
        /// </summary>
        private void ModifyAdminAccess(string connectPath,string sql)
        { 
            
            // Opens its own Jet connection to the database file and runs the given statement once.
            OleDbConnection myAccess = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;Data Source =" + connectPath);
            myAccess.Open();
            OleDbCommand myCommand = new OleDbCommand(sql, myAccess);
            myCommand.ExecuteNonQuery();
            myAccess.Close();
            myAccess.Dispose();
        }


        #region (方法)创建数据库及表
        /// <summary>
        /// Loads a SQL script from the install folder and runs it piece by piece on one connection.
        /// The pattern splits on carriage return, space, line feed; empty pieces are skipped, and a
        /// failing piece throws and leaves earlier pieces applied.
        /// </summary>
        private void CreateDateBase(string sqlpath)
        {
            string fileUrl = Server.MapPath(sqlpath);
            string Sql = File.ReadAllText(fileUrl);
            string[] arr = System.Text.RegularExpressions.Regex.Split(Sql, "\\r \\n");
            ConnectDbString = "Data Source=" + TextBox1.Text + ";";
            ConnectDbString = ConnectDbString + "Initial Catalog=" + TextBox2.Text + ";";
            ConnectDbString += "Persist Security Info=True;";
            ConnectDbString = ConnectDbString + "User ID=" + TextBox3.Text + ";";
            ConnectDbString = ConnectDbString + "Password=" + TextBox4.Text + "";
            using (SqlConnection myDbSqlConnection1 = new SqlConnection(ConnectDbString))
            {
                myDbSqlConnection1.Open();
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i].Length == 0)
                    {
                        continue;
                    }
                    using (SqlCommand myCommand1 = new SqlCommand())
                    {
                        myCommand1.Connection = myDbSqlConnection1;
                        myCommand1.CommandText = arr[i];
                        myCommand1.ExecuteNonQuery();
                    }
                }
            }
        }
        #endregion
        #region (方法)执行数据库语句
        private void ExecuteSql(string sql)
        {
            // A blank statement is skipped without touching the connection.
            if (sql.Trim() == "")
            {
                return;
            }
            try
            {
                using (SqlCommand myCommand = new SqlCommand())
                {
                    myCommand.Connection = myDbSqlConnection;
                    myCommand.CommandText = sql;
                    myCommand.ExecuteNonQuery();
                }
            }
            catch (Exception excep)
            {
                // Writes the failing SQL and the error to the page, then rethrows so the caller's
                // step stops.
                Response.Write(sql + "<br>**********************************************<br>" + excep.Message + "<br>************************************************************<br>");
                throw;
            }
        }
        #endregion

        #region (方法)执行数据库语句获取单元格值
        /// <summary>
        /// Same as ExecuteSql but returns the first cell as text. Errors, including a null scalar,
        /// are written to the page and give an empty string instead of being rethrown.
        /// </summary>
        private string ExecuteSqlString(string sql)
        {
            string result_str = string.Empty;
            if (sql.Trim() == "")
            {
                return "";
            }
            try
            {
                using (SqlCommand myCommand = new SqlCommand())
                {
                    myCommand.Connection = myDbSqlConnection;
                    myCommand.CommandText = sql;
                    result_str = myCommand.ExecuteScalar().ToString();
                }
            }
            catch (Exception excep)
            {
                Response.Write(sql + "<br>**********************************************<br>" + excep.Message + "<br>************************************************************<br>");
            }
            return result_str;
        }
        #endregion
        #region (事件)验证数据库连接
        /// <summary>
        /// Reports the CheckConnect result in lbDBStatus without changing panels.
        /// </summary>
        protected void btnTestDB_Click(object sender, EventArgs e)
        {
            if (CheckConnect())
            {
                lbDBStatus.Text = "连接成功!";
                lbDBStatus.Style.Add("color", "green");
            }
            else
            {
                lbDBStatus.Text = "连接失败!";
                lbDBStatus.Style.Add("color", "red");
            }
        }

        /// <summary>
        /// For Access only the database file's existence is checked; any other selection is tested
        /// as MsSql by opening a connection built from the four text boxes.
        /// </summary>
        private bool CheckConnect()
        {

            if (rblDataBase.Text == "Access")
            {
                string connectPath = string.Empty;
                connectPath = Server.MapPath("../database/#v5shopdb.config");
                if (System.IO.File.Exists(connectPath))
                {
                    return true;
                }
                return false;
            }
            else
            {
                string connectString = "Data Source=" + TextBox1.Text + ";";
                connectString = connectString + "Initial Catalog=" + TextBox2.Text + ";";
                connectString += "Persist Security Info=True;";
                connectString = connectString + "User ID=" + TextBox3.Text + ";";
                connectString = connectString + "Password=" + TextBox4.Text + "";
                bool flag = false;
                SqlConnection myconn = new SqlConnection(connectString);
                try
                {
                    myconn.Open();
                    flag = true;
                }
                catch
                {
                    flag = false;
                }
                finally
                {
                    // Close on a connection that never opened does not throw, so the finally block
                    // is harmless after a failed Open.
                    myconn.Close();
                }
                return flag;
            }
        }
        #endregion

        private string getSqlVersion(string constr)
        {
            using (SqlConnection conn = new SqlConnection(constr))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("select @@Version as ver", conn);
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    return dr["ver"].ToString();
                }
                return "";
            }
        }
    }
}
