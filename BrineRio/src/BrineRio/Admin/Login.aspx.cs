/*
 * Runs the admin login page and the top frame shown to a signed-in admin. Every hit on the login
 * page first applies a pending upgrade SQL script once. On the first request it either signs in an
 * external tool from query-string values or draws a four-digit verification image, keeping the
 * code in ViewState. The image button posts back to Verify, which checks the code, an optional
 * safe-code suffix, the user record and its lock and delete flags, then records the login and
 * expires old ads and unpaid orders; a successful click then rebuilds ad scripts through plug-in
 * assemblies found in bin.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using Resources;
using System.Text.RegularExpressions;


namespace BrineRio.Admin
{
    /// <summary>
    /// Login 的摘要说明。
    /// </summary>
    public class Login : AdminPage
    {
        protected System.Web.UI.WebControls.Label lblUid;
        protected System.Web.UI.WebControls.Label lblpwd;
        protected System.Web.UI.WebControls.Label lblVerifyCode;

        protected System.Web.UI.WebControls.Image VerifyImg;
        protected System.Web.UI.WebControls.ImageButton ImgButton;
        protected System.Web.UI.WebControls.Label lblVersion;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// uid and pwd come from the query string on the "ex" path, or from the posted form inside
        /// Verify.
        /// </summary>
        private string uid = "";
        private string pwd = "";
        /// <summary>
        /// Filled only once Verify finds the user row, so log entries written before that carry an
        /// empty admin id.
        /// </summary>
        private string id = "";
        private string loginType = "";
        /// <summary>
        /// toolTm is read as a yyyyMMddHHmm number, and toolKey must equal utils.MD5 of that same
        /// string.
        /// </summary>
        private string toolTm = "";
        private string toolKey = "";
        /// <summary>
        /// Name of the selected template folder; it is set on every load, postbacks included,
        /// before the click handler's AdsOpen uses it to find the Show output folder.
        /// </summary>
        private string path = string.Empty;


        protected void Page_Load(object sender, EventArgs e)
        {           
            // Runs before anything else on every request, so an update script placed in
            // install/data takes effect on the next hit to this page.
            UpdateDatabase();
          
            this.path = DatabaseProvider.GetInstance().GetSelectedTemplate();
            if (!this.IsPostBack)
            {
                this.loginType = utils.BrineRioRequest("tp");
                // "ex" signs in without the verification image: Verify checks a recent timestamp
                // and its key instead, and on success the page redirects before any image is
                // drawn.
                if (this.loginType == "ex")
                {
                    this.uid = utils.BrineRioRequest("uid");
                    this.pwd = utils.BrineRioRequest("pwd");
                    this.toolTm = utils.BrineRioRequest("tm");
                    this.toolKey = utils.BrineRioRequest("key");
                    if (Verify())
                    {
                        this.AddLog(this.uid);

                        Response.Redirect(PageFlow.Login_Index);
                    }
                }

                //生成验证码，并生成图片

                CreateVerifyImg();

                // The Ticks value makes each URL different, so the browser fetches the newly
                // written verify.bmp instead of a cached copy.
                VerifyImg.ImageUrl = "images/yzm/verify.bmp?tm=" + System.DateTime.Now.Ticks.ToString();
            }
        }

        /// <summary>
        /// Splits updatesql.sql on '|' and runs each piece as its own command, swallowing each
        /// failure so later pieces still run, then deletes the file so later loads skip this step.
        /// </summary>
        private void UpdateDatabase()
        {
            string sqlpath = Server.MapPath("../install/data/updatesql.sql");            

            if (File.Exists(sqlpath))
            {                
                string sql = string.Empty;                

                Database db = DatabaseFactory.CreateDatabase();

                sql = File.ReadAllText(sqlpath);

                string[] sqlstrs = sql.Split('|');

                for (int i = 0; i < sqlstrs.Length; i++)
                {
                    try
                    {                       
                        DbCommand DbCommandObj = db.GetSqlStringCommand(sqlstrs[i]);
                        db.ExecuteNonQuery(DbCommandObj);
                    }
                    catch { }
                }

                 // The file is deleted even when some or all statements failed.
                 File.Delete(sqlpath);

                
            }
        }

        /// <summary>
        /// For each expired ad it overwrites template/&lt;TemplatePath&gt;/Show/&lt;Mark&gt;.js
        /// with an empty document.write so the slot renders nothing, collects the IDs into a comma
        /// list and marks them inactive with SetAdsActive("0", list).
        /// </summary>
        private void SetAdsOverTime()
        {
            try
            {               
                string mark = "";
                string tpl = "";
                string filepath = "";
                string ActiveIdList = "";
                DataTable dtAct = new DataTable();
                dtAct = DatabaseProvider.GetInstance().GetExpiredAds();
                foreach (DataRow r in dtAct.Rows)
                {
                    mark = r["Mark"].ToString();
                    tpl = r["TemplatePath"].ToString();
                    filepath = Server.MapPath("../template/" + tpl + "/Show/" + mark + ".js");
                    if(File.Exists(filepath))
                       File.WriteAllText(filepath, "document.write('');");

                    // A comma goes before every ID except the first, so rows with IDs 3 and 7 give
                    // "3,7".
                    if (ActiveIdList != "") ActiveIdList += ",";
                    ActiveIdList += r["ID"].ToString().Trim();
                }
                int i = DatabaseProvider.GetInstance().SetAdsActive("0", ActiveIdList);
            }
            catch (Exception ex)
            {
                utils.ShowErrorPage(ex);
            }
        }

        private void CreateVerifyImg()
        {
            byte[] randBytes = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(randBytes);
            }
            // Four random bytes as a uint modulo 8888 give 0..8887, and adding 1111 gives
            // 1111..9998, always four digits, so the Substring calls below stay in range; a uint
            // of 10000 gives 10000 % 8888 = 1112, code 2223.
            int RandKey = 1111 + (int)(BitConverter.ToUInt32(randBytes, 0) % 8888);
            string rndstr = RandKey.ToString();

            string debugId = utils.BrineRioRequest("isdebug");
            // Both the isdebug=1 query value and debug compilation must be on for the fixed code
            // to be used.
            if (debugId == "1" && this.Context.IsDebuggingEnabled)
            {
                rndstr = "0000";
            }

            int totalWidth = 0;
            int totalHeight = 0;

            Bitmap objBMP = null;
            Graphics g = null;
            SolidBrush brush = null;

            // The code is stored before the image is built, so whatever ends up in ViewState is
            // what Verify compares against.
            SetVerifyCookie(rndstr);

            // Each digit is drawn from its own gif in images/yzm, and the first digit's height
            // sets the bitmap height.
            System.Drawing.Image i1 = System.Drawing.Image.FromFile(Server.MapPath("images/yzm/" + rndstr.Substring(0, 1) + ".gif"));
            System.Drawing.Image i2 = System.Drawing.Image.FromFile(Server.MapPath("images/yzm/" + rndstr.Substring(1, 1) + ".gif"));
            System.Drawing.Image i3 = System.Drawing.Image.FromFile(Server.MapPath("images/yzm/" + rndstr.Substring(2, 1) + ".gif"));
            System.Drawing.Image i4 = System.Drawing.Image.FromFile(Server.MapPath("images/yzm/" + rndstr.Substring(3, 1) + ".gif"));
            totalWidth = i1.Width + i2.Width + i3.Width + i4.Width;
            totalHeight = i1.Height;


            // The four glyphs are laid left to right over a black fill, each one offset by the
            // summed widths of those before it.
            objBMP = new Bitmap(totalWidth, totalHeight);
            g = Graphics.FromImage(objBMP);
            brush = new SolidBrush(Color.Black);
            g.FillRectangle(brush, 0, 0, totalWidth, totalHeight);

            g.DrawImage(i1, 0, 0);
            g.DrawImage(i2, 0 + i1.Width, 0);
            g.DrawImage(i3, 0 + i1.Width + i2.Width, 0);
            g.DrawImage(i4, 0 + i1.Width + i2.Width + i3.Width, 0);
            // Written to the one fixed file that the page's image URL points at.
            objBMP.Save(Server.MapPath("images/yzm/verify.bmp"));

            brush.Dispose();
            g.Dispose();
            objBMP.Dispose();
        }

        /// <summary>
        /// Keeps the code in the page's ViewState, which travels with the form and is read back by
        /// Verify on postback.
        /// </summary>
        private void SetVerifyCookie(string rndstr)
        {
            this.ViewState["VerifyCode"] = rndstr;            
        }

        /// <summary>
        /// Returns true only after every check passes. Each failing check writes a LoginErr log
        /// entry, queues a JsAlert that returns to the login page and returns false; any exception,
        /// such as a malformed tm, ends in the SystemError branch.
        /// </summary>
        private bool Verify()
        {
            string rndstr = "";
            string safecode = "";
            BaseConfigNode tnode = null;

            DataTable dt = null;

            try
            {

                if (this.loginType == "ex")
                {
                    // The timestamp must be later than now minus three minutes: if the cutoff ends
                    // in ...1002, a tm ending in ...1002 is rejected and ...1003 passes. A wrong
                    // key is also rejected.
                    long tm = Convert.ToInt64(this.toolTm);
                    DateTime nowTime = DateTime.Now;
                    nowTime = nowTime.AddMinutes(-3.0);
                    if ((tm <= Convert.ToInt64(nowTime.ToString("yyyyMMddHHmm"))) || (this.toolKey != utils.MD5(this.toolTm)))
                    {
                        //roll back verify code
                        CreateVerifyImg();
                        return false;
                    }
                }
                else
                {

                    // This is the code saved when the image the user is answering was drawn.
                    rndstr = this.ViewState["VerifyCode"] == null ? "" : this.ViewState["VerifyCode"].ToString();


                    uid = Request.Form["username"] == null ? "" : Request.Form["username"].ToString().Trim();
                    pwd = Request.Form["password"] == null ? "" : Request.Form["password"].ToString().Trim();
                    // An exact, case-sensitive string match; a missing form field (null) never
                    // equals the stored string.
                    if (Request.Form["verifycode"] != rndstr)
                    {
                        AddLog(uid,Resource.MsgVerifyCodeErr);
                        utils.JsAlert(Resource.MsgVerifyCodeErr, PageFlow.Login_Login);
                        CreateVerifyImg();
                        return false;
                    }

                    // When SafeCode/Enable reads "0" and a SafeCode/Number is set, the typed
                    // password must end with that number, and the number is stripped before
                    // hashing: safe code 42 with input abc42 leaves abc, while 42 alone fails the
                    // length check.
                    tnode = DatabaseProvider.GetInstance().ReadMutiNode("SafeCode/Enable");
                    if (tnode.Value == "0")
                    {
                        safecode = DatabaseProvider.GetInstance().ReadSingleNode("SafeCode/Number");
                        if (safecode.Length > 0)
                        {

                            // A safe-code mismatch is logged as MsgSafeCodeErr, but the user sees
                            // the generic password message.
                            if (!pwd.EndsWith(safecode))  
                            {
                                AddLog(uid,Resource.MsgSafeCodeErr);                                
                                utils.JsAlert(Resource.MsgPasswordErr, PageFlow.Login_Login);
                                return false;
                            }

                            if (pwd.Length > safecode.Length)
                            {
                                pwd = pwd.Substring(0, pwd.Length - safecode.Length);
                            }
                            else
                            {
                                AddLog(uid,Resource.MsgPasswordErr);
                                utils.JsAlert(Resource.MsgPasswordErr, PageFlow.Login_Login);
                                return false;
                            }

                        }
                    }
                }

				
                //根据用户名查询密码

                dt = DatabaseProvider.GetInstance().GetAdminByName(uid);

                //判断是否有该用户名
                if (!(dt != null && dt.Rows.Count > 0))
                {
                    // No matching row, or a null table, stops here before any row is read.
                    AddLog(uid,Resource.MsgUserNoExits);
                    utils.JsAlert(Resource.MsgUserNoExits, PageFlow.Login_Login);
                    return false;
                }

                //校验密码
                if (this.loginType == "ex")
                {
                    // On the "ex" path the stored Pass is compared to the pwd value as given, so
                    // the tool must send it exactly as stored; the form path below hashes with
                    // utils.MD5 first.
                    if (dt.Rows[0]["Pass"].ToString() != pwd)
                    {
                        AddLog(uid,Resource.MsgPasswordErr);
                        utils.JsAlert(Resource.MsgPasswordErr, PageFlow.Login_Login);
                        return false;
                    }
                }
                else
                {
                    if (dt.Rows[0]["Pass"].ToString() != utils.MD5(pwd))
                    {
                        AddLog(uid,Resource.MsgPasswordErr);
                        utils.JsAlert(Resource.MsgPasswordErr, PageFlow.Login_Login);
                        return false;
                    }
                }
                //判断是否被锁定
                if (dt.Rows[0]["IsLock"].ToString() != "0")
                {
                    // Only "0" counts as unlocked; the deleted flag below is trimmed before the
                    // same test.
                    AddLog(uid,Resource.MsgUserIsLock);
                    utils.JsAlert(Resource.MsgUserIsLock, PageFlow.Login_Login);
                    return false;
                }
                //判断是否被解除
                if (dt.Rows[0]["IsDel"].ToString().Trim() != "0")
                {
                    AddLog(uid,Resource.MsgUserIsDel);
                    utils.JsAlert(Resource.MsgUserIsDel, PageFlow.Login_Login);
                    return false;
                }
                // From here on AddLog entries carry the admin's real id.
                id = dt.Rows[0]["ID"].ToString();
				
                //更新管理员表[上次登录日期、IP]【取原来的登录日期和IP，再更新，当然用的是更新前的】

                DatabaseProvider.GetInstance().UpdateAdminLastLoginInfo(uid);

                //更新管理员登录日期和IP
                DatabaseProvider.GetInstance().UpdateAdminLoginInfo(uid, utils.GetTrueIp());
				
                //登录			

                base.Login(uid, id);
                // Housekeeping runs only after base.Login, so it happens on successful sign-ins
                // only.
                SetAdsOverTime();
                DeleteUnpayOrder();
                // Once a sign-in succeeds the used code no longer stays in ViewState.
                this.ViewState.Remove("VerifyCode");
                return true;
            }
            catch
            {
                // Database errors and parse failures on either path all end here as a generic
                // system error.
                AddLog(uid,Resource.SystemError);
                utils.JsAlert(Resource.SystemError, PageFlow.Login_Login);
                return false;
            }

        }

        /// <summary>
        /// Sets StatusID to -2 for orders still at status 0 whose Date is three or more day
        /// boundaries before today in SQL Server's DATEDIFF terms; an order placed on day N
        /// qualifies on day N+3.
        /// </summary>
        private void DeleteUnpayOrder()
        {
            string sql = "UPDATE Web_Order SET StatusID = -2 WHERE DATEDIFF(d,Date,GETDATE()) >= 3 AND StatusID = 0";

            DbHelper.ExecuteNonQuery(sql);

        }

        /// <summary>
        /// On success it logs, rebuilds the ad scripts, then redirects. On failure it draws a fresh
        /// image, whose code replaces any code that Verify's own failure paths stored.
        /// </summary>
        protected void ImgButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Verify())
            {
                AddLog(uid);
                AdsOpen();
                Response.Redirect(PageFlow.Login_Index);
            }
            else
            {
                CreateVerifyImg();
                VerifyImg.ImageUrl = "images/yzm/verify.bmp?tm=" + System.DateTime.Now.Ticks.ToString();
            }
        }

        /// <summary>
        /// Writes a "Login" entry with the uid passed through utils.CheckStr; any exception is
        /// swallowed so logging cannot block the sign-in.
        /// </summary>
        private void AddLog(string uid)
        {
            try
            {
                string fileName = "Login.aspx", Result = "";

                Result = "Login_Login:AdminID={" + BrineRio.Common.utils.CheckStr(uid) + "}";

                DatabaseProvider.GetInstance().InsertAdminLog(this.id, "Login", Result, fileName, BrineRio.Common.utils.GetTrueIp());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes a "LoginErr" entry with the raw uid; the entry text does not include the message,
        /// and failures are swallowed.
        /// </summary>
        private void AddLog(string uid,string msg)
        {
            try
            {
                string fileName = "Login.aspx", Result = "";

                Result = "LoginErr_Login:AdminID={" + uid + "}";

                DatabaseProvider.GetInstance().InsertAdminLog(this.id, "LoginErr", Result, fileName, BrineRio.Common.utils.GetTrueIp());
            }
            catch
            {
            }
        }

        /// <summary>
        /// The first capture group holds the text between "BrineRio.Advertisement." and ".dll", so
        /// a path ending in BrineRio.Advertisement.Flash.dll yields "Flash".
        /// </summary>
        private string GetAdvertisementDll(string p)
        {

            // create a regex object with the pattern
            Regex re = new Regex(@"BrineRio\.Advertisement\.([^\.]*)\.dll");
            // find a match
            Match m = re.Match(p);
            // check if the match succeeded
            if (m.Groups.Count != 0)
            {
                // print the captured group
                return m.Groups[1].ToString();
            }
            else
            {

                return "";
            }
        }

        /// <summary>
        /// Splits the comma-separated QueryArray and replaces each link field with a click-count
        /// URL: the virtual path plus the Advertisement_Ads_ClickCount template, with {0} set to
        /// the mark and {1} to the Base64 of the original link. Any exception returns the input
        /// unchanged.
        /// </summary>
        private string ChangeUri(string info,string mark)
        {
            string ret = info;
            string[] infos = null; 
            string uri = "";
            try
            {
                infos = info.Split(',');
                uri = BaseConfigs.GetVirtualPath;

                if (infos.Length == 4)
                {                 
                    uri = uri + PageFlow.Advertisement_Ads_ClickCount;
                    uri = uri.Replace("{1}", utils.EncodeBase64(infos[2]));
                    uri = uri.Replace("{0}", mark);
                    infos[2] = uri;
                }
                else if (infos.Length > 12)
                {                    
                    //多图
                    for (int i = 0; i < infos.Length; i = i + 3)
                    {                        
                        uri = BaseConfigs.GetVirtualPath;
                        uri = uri + PageFlow.Advertisement_Ads_ClickCount;
                        uri = uri.Replace("{1}", utils.EncodeBase64(infos[i + 1]));
                        uri = uri.Replace("{0}", mark);
                        infos[i + 1] = uri;
                    }
                }
                else
                {                    
                    //文字
                    for (int i = 0; i + 1 < infos.Length; i = i + 3)
                    {                      
                        uri = BaseConfigs.GetVirtualPath;
                        uri = uri + PageFlow.Advertisement_Ads_ClickCount;
                        uri = uri.Replace("{1}", utils.EncodeBase64(infos[i + 1]));
                        uri = uri.Replace("{0}", mark);                       
                        infos[i + 1] = uri;
                    }
                }


                // Rejoins the fields with commas in their original order.
                ret = "";
                for (int i = 0; i < infos.Length; i++)
                {
                    if (ret != "") ret = ret + ",";
                    ret = ret + infos[i];
                }
            }
            catch
            {
                ret = info;
            }
            return ret;
        }

        /// <summary>
        /// Maps the first row; the overload below maps the row at the given index.
        /// </summary>
        private Ads GetInfo(DataTable dt,int IsAct)
        {
            return GetInfo(dt.Rows[0],IsAct);
        }

        private Ads GetInfo(DataTable dt, int IsAct,int index)
        {
            return GetInfo(dt.Rows[index], IsAct);
        }

        /// <summary>
        /// Copies one ad row into an Ads object with the caller's IsAct. int.Parse and
        /// DateTime.Parse throw on empty or malformed cells, and AdsOpen catches that per row.
        /// </summary>
        private Ads GetInfo(DataRow dr, int IsAct)
        {
            Ads tmpAdvertisement = new Ads();
            tmpAdvertisement.Mark = dr["Mark"].ToString();
            tmpAdvertisement.CategoryID = int.Parse(dr["CategoryID"].ToString());
            tmpAdvertisement.Name = dr["Name"].ToString();
            tmpAdvertisement.PicWidth = int.Parse(dr["PicWidth"].ToString());
            tmpAdvertisement.PicHeight = int.Parse(dr["PicHeight"].ToString());
            tmpAdvertisement.Remark = dr["Remark"].ToString();
            tmpAdvertisement.StartDate = DateTime.Parse(dr["StartDate"].ToString());
            tmpAdvertisement.EndDate = DateTime.Parse(dr["EndDate"].ToString());
            tmpAdvertisement.IsAct = IsAct;
            tmpAdvertisement.AdsType = dr["AdsType"].ToString();
            tmpAdvertisement.QueryArray = dr["QueryArray"].ToString();
            tmpAdvertisement.TemplatePath = dr["TemplatePath"].ToString();

            return tmpAdvertisement;
        }

        /// <summary>
        /// Lists the BrineRio.Advertisement.*.dll files in bin and asks each plug-in for its
        /// Name(). It then matches each ad row's AdsType against those names, saves the row back
        /// with IsAct 1, rewrites its links to click-count URLs, and has the plug-in write the ad
        /// output into template/&lt;path&gt;/Show under the ad's Mark.
        /// </summary>
        protected void AdsOpen()
        {
            int id = 0;
            int IsAct = 1;
            string adsdll = "";

            string mark = "";
            string QueryArray = "";

            string[] dlls = null;
            string[] AdsTypes = null;
            string[] NameLists = null;


            try
            {
                DataTable dt = DatabaseProvider.GetInstance().GetAds();

                dlls = Directory.GetFiles(Server.MapPath("../bin"), "BrineRio.Advertisement.*.dll");
                // AdsTypes and NameLists are parallel to dlls; index i describes the same file in
                // all three arrays.
                AdsTypes = new string[dlls.Length];
                NameLists = new string[dlls.Length];

                for (int i = 0; i < dlls.Length; i++)
                {
                    AdsTypes[i] = GetAdvertisementDll(dlls[i]);

                    if (AdsTypes[i].Trim() != "")
                    {
                        NameLists[i] = BrineRio.Advertisement.AdvertisementFactory.GetInstance(AdsTypes[i]).Name();
                    }
                    else
                    {
                        NameLists[i] = "";
                    }

                }


                foreach (DataRow r in dt.Rows)
                {
                    try
                    {
                        id = Convert.ToInt32(r["id"]);

                        adsdll = "";
                        // The loop does not stop at a match, so if two plug-ins report the same
                        // name, the later file wins.
                        for (int i = 0; i < NameLists.Length; i++)
                        {
                            if (NameLists[i] != "")
                            {
                                if (NameLists[i] == r["AdsType"].ToString().Trim())
                                {
                                    adsdll = dlls[i];
                                }
                            }
                        }

                        // Rows whose AdsType matches no loaded plug-in are skipped and keep their
                        // old output.
                        if (adsdll.Trim() == "") continue;


                        Ads tmp = new Ads();
                        tmp = GetInfo(r, IsAct);
                        DatabaseProvider.GetInstance().UpdateAds(id, tmp);

                        mark = tmp.Mark;
                        QueryArray = BrineRio.Common.utils.CheckStr(tmp.QueryArray);
                        QueryArray = ChangeUri(QueryArray, mark);
                        BrineRio.Advertisement.AdvertisementFactory.GetInstance(adsdll).CreateAdvertisement(tmp.PicWidth.ToString(), tmp.PicHeight.ToString(), Server.MapPath("../template/" + path + "/Show"), tmp.Mark, QueryArray);
                    }
                    catch (Exception ex)
                    {
                        // A failure on one row raises a browser alert keyed by that row's id, and
                        // the loop goes on to the next row.
                        Page.ClientScript.RegisterStartupScript(GetType(), "ERR_II_" + id.ToString(), "<script>alert('" + ex.Message + "')</script>");
                    }

                }
            }
            catch (Exception ex)
            {
                // A failure outside the row loop, such as reading bin or the ads table, raises one
                // alert and builds nothing.
                Page.ClientScript.RegisterStartupScript(GetType(), "ERR_" + DateTime.Now.ToString("hhMMss"), "<script>alert('" + ex.Message + "')</script>");
            }
        }      
    }

    /// <summary>
    /// The admin top frame: it shows the request's host name, a build version and the signed-in
    /// admin's desktop menu.
    /// </summary>
    public class top : AdminPage
    {
        protected System.Web.UI.WebControls.Label lblUserName;
        protected System.Web.UI.WebControls.Repeater rpmenu;

        public string domain = string.Empty;
        public string version = string.Empty;        
        protected void Page_Load(object sender, EventArgs e)
        {
            this.domain = this.Request.Url.ToString();
            string pattern = @"http://(?<domain>[^\/]*)";
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = regex.Match(this.domain);
            this.domain = match.Groups["domain"].Value;

            try
            {
                // The first line of BrineRioBuild.ver is the version; a missing or empty file
                // falls back to the fixed string.
                this.version = File.ReadAllLines(Server.MapPath("../config/BrineRioBuild.ver"))[0].ToString();                
            }
            catch
            {
                this.version = "BrineRio8.0";
            }

            this.lblUserName.Text = LoginID;
            this.BindData();
        }

        private void BindData()
        {
            // Binds the menu rows returned for the current LoginID.
            DataTable dt = DatabaseProvider.GetInstance().GetAdminDesktop(this.LoginID);
            this.rpmenu.DataSource = dt;
            this.rpmenu.DataBind();
        }

    }
}
