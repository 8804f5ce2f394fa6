/*
 * Base class for plug-in back-office pages that keeps the admin session in an encrypted cookie and
 * offers permission, grid binding and logging helpers. The constructor's Referer check is the only
 * step that runs by itself; the page's standard Load is left as is. IsLogin, SetPageRole,
 * BindPageData and the logging methods act when a derived page calls them. The cookie holds
 * 'LoginID|expiry|ID' encrypted with TplPage.CookieKey: Login writes it, IsLogin validates and
 * refreshes it, and ID, LoginID and LastActDate decrypt it on every read. Each log write also
 * deletes the selected template's data cache folder and flushes the cache manager.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using BrineRio.Common;
using BrineRio.Data;


namespace BrineRio.Web.UI
{
    public class AdminPlugPage : System.Web.UI.Page
    {
        #region 权限验证

        /// <summary>
        /// The cookie encryption key, copied from TplPage.CookieKey when the page is constructed.
        /// Encrypt and decrypt both use it, so cookies stay readable across pages only while it is
        /// unchanged.
        /// </summary>
        private string SelfKey = string.Empty;

        private string PageName = string.Empty;

        private string[] MastPage = null;

        /// <summary>
        /// Control rules read by SetPageRoleValue. While this is null or has no rows, walking the
        /// control tree changes nothing.
        /// </summary>
        private DataTable dtRole = null;

        public AdminPlugPage()
        {
            SelfKey = TplPage.CookieKey;
            // Executes while the page object is being built, ahead of every page event and
            // handler.
            CheckClick();
        }

        /// <summary>
        /// 本方法用于禁止未登录状态下访问后台内界面的SQL/XSS攻击等
        /// 判断URL中包含ajax=true表示是内部系统自动操作，如删除等
        /// 这种情况下，直接执行，不返回登录视图
        /// </summary>
        private void CheckClick()
        {
            // Lowercasing the full URL, query included, lets each fragment below exempt the
            // request wherever it appears and in any case.
            string url = System.Web.HttpContext.Current.Request.Url.ToString().ToLower();
            if (url.IndexOf("ajax=true") == -1 &&
                url.IndexOf("_ajax.aspx") == -1 &&
                url.IndexOf("login.aspx") == -1 &&
                url.IndexOf("dialog.aspx") == -1 &&
                url.IndexOf("order_order_manage.aspx") == -1 &&
                url.IndexOf("order_order_print.aspx") == -1 &&
                url.IndexOf("order_order_add_user.aspx") == -1 &&
                url.IndexOf("dialogview.aspx") == -1 &&
                url.IndexOf("template_style_operate.aspx") == -1 &&
                url.IndexOf("template_lable_operate.aspx") == -1 &&
                url.IndexOf("order_order_edit_payment.aspx") == -1 &&
                url.IndexOf("document_document_manage_category.aspx") == -1
                )
            {
                // A request with no Referer header, such as an address typed directly, gets the
                // login redirect; links followed within the back office carry a referrer.
                if (System.Web.HttpContext.Current.Request.UrlReferrer == null)
                {
                    ReturnToLoginPage();
                }
            }
        }

        /// <summary>
        /// Runs base.OnLoad. It swallows the ThreadAbortException that Response.End raises and
        /// shows the error page for any other exception.
        /// </summary>
        void CurrentLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);
            }

            catch (System.Threading.ThreadAbortException ex)
            {
            }
            catch (Exception ex)
            {

                utils.ShowErrorPage(ex.ToString());
            }
        }

        /// <summary>
        /// Asks the database whether the LoginID decrypted from the cookie may open the named page.
        /// </summary>
        public bool SetPageRole(string PageName)
        {
            return DatabaseProvider.GetInstance().GetPageRole(PageName, LoginID);
        }
        /// <summary>
        /// Visits every control depth-first, handling each control's children before the control
        /// itself.
        /// </summary>
        public void SetPageRole(Page thisPage)
        {
            foreach (System.Web.UI.Control ctl in thisPage.Controls)
            {
                if (ctl.HasControls()) SetPageRole(ctl);
                SetPageRoleValue(ctl);
            }
        }

        private void SetPageRole(System.Web.UI.Control ctl)
        {
            foreach (System.Web.UI.Control thisCtl in ctl.Controls)
            {
                if (thisCtl.HasControls()) SetPageRole(thisCtl);
                SetPageRoleValue(thisCtl);
            }
        }

        /// <summary>
        /// Takes the first dtRole row whose ControlID equals the control's ID. A hidden rule sets
        /// Visible to false and stops there. Otherwise a disabled rule sets Enabled to false only
        /// on controls whose runtime type is exactly Button, LinkButton or ImageButton. Nothing is
        /// ever switched back on.
        /// </summary>
        private void SetPageRoleValue(System.Web.UI.Control ctl)
        {
            bool IsContinue = false;
            bool IsEnable = true;
            bool IsVisible = true;
            try
            {
                if (dtRole == null) return;
                if (dtRole.Rows.Count <= 0) return;
                foreach (DataRow row in dtRole.Rows)
                {
                    // A null control ID never equals a row's text, so controls without an ID are
                    // skipped.
                    if (row["ControlID"].ToString() == ctl.ID)
                    {
                        // Only the exact text '1' means true; NULL or any other value means false.
                        IsEnable = (row["IsEnable"].ToString() == "1") ? true : false;
                        IsVisible = (row["IsVisible"].ToString() == "1") ? true : false;
                        IsContinue = true;
                        break;
                    }
                }

            }
            catch
            {
                // A read error is treated as no matching rule.
                IsContinue = false;
            }

            if (!IsContinue) return;
            if (!IsVisible)
            {
                ctl.Visible = IsVisible;
                return;
            }

            switch (ctl.GetType().FullName)
            {
                case "System.Web.UI.WebControls.Button":
                    Button btn = ctl as Button;
                    if (!IsEnable) btn.Enabled = IsEnable;
                    break;
                case "System.Web.UI.WebControls.LinkButton":
                    LinkButton lbtn = ctl as LinkButton;
                    if (!IsEnable) lbtn.Enabled = IsEnable;
                    break;
                case "System.Web.UI.WebControls.ImageButton":
                    ImageButton ibtn = ctl as ImageButton;
                    if (!IsEnable) ibtn.Enabled = IsEnable;
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region 综合页面事件处理
        string m_username = string.Empty;
        /// <summary>
        /// 数据表绑定数据,默认排序方式
        /// </summary>
        /// <param name="fieldList">需要显示的字段</param>
        /// <param name="GridViewShow">绑定的数据控件</param>
        /// <param name="where">查询表达式</param>
        /// <param name="orderBy">排序表达式</param>
        public void BindPageData(string fieldList,
                                 BrineRio.Control.NewBrineRioGridView GridViewShow,
                                 string where,
                                 string orderBy,
                                 string tableName)
        {
            // Empty sort arguments keep whatever sort the grid already has.
            BindPageData(fieldList, GridViewShow, where, orderBy, tableName, "", "");

        }

        /// <summary>
        /// 数据表绑定数据
        /// </summary>
        /// <param name="fieldList">需要显示的字段</param>
        /// <param name="GridViewShow">绑定的数据控件</param>
        /// <param name="where">查询条件</param>
        /// <param name="orderBy">排序表达式</param>
        /// <param name="tableName">表名</param>
        /// <param name="SortCol">允许排序的列</param>
        /// <param name="SortDirection">排序顺序降还是升</param>
        public void BindPageData(string fieldList, BrineRio.Control.NewBrineRioGridView GridViewShow, string where, string orderBy, string tableName, string SortCol, string SortDirection)
        {

            int PageCount = 0;
            // Page 1 is always requested, sized by the grid's PageSize.
            int pageIndex = 1;
            int pageSize = 0;

            pageSize = GridViewShow.PageSize;


            // The count returned by reference becomes the grid's TotalNum.
            DataTable dt = DatabaseProvider.GetInstance().GetPageData(pageIndex,
                                                                        pageSize,
                                                                        where,
                                                                        orderBy,
                                                                        fieldList,
                                                                        tableName,
                                                                        ref PageCount);

            System.Data.DataView myDataView = dt.DefaultView;
            if (SortCol != "") GridViewShow.NewSortExpression = SortCol;
            if (SortDirection != "") GridViewShow.NewSortDirection = SortDirection;
            GridViewShow.DataSource = myDataView;
            GridViewShow.TotalNum = PageCount;

            // Field list, table and filter are kept on the grid next to the bound data.
            GridViewShow.FieldList = fieldList;
            GridViewShow.TableName = tableName;
            GridViewShow.Where = where;

            GridViewShow.DataBind();
        }

        #endregion

        #region 登录系统处理
        /// <summary>
        /// 检查操作用户是否登录
        /// 如果判断没有登录则直接返回登录页面
        /// </summary>
        public void IsLogin()
        {
            if (System.Web.HttpContext.Current.Request.Cookies["BrineRioLoginID"] == null)
            {
                ReturnToLoginPage();
            }
            else
            {
                if (System.Web.HttpContext.Current.Request.Cookies["BrineRioLoginID"].Value == "")
                {
                    ReturnToLoginPage();
                }
                else
                {
                    string AdminName = string.Empty;
                    try
                    {
                        AdminName = DecodeCookie(System.Web.HttpContext.Current.Request.Cookies["BrineRioLoginID"].Value);
                    }
                    catch
                    {
                        AdminName = "";


                    }
                    // Anything other than three '|'-separated fields, including the empty string
                    // left by a failed decryption, redirects to login.
                    string[] AdminLogin = AdminName.Split('|');
                    if (AdminLogin.Length != 3)
                    {
                        ReturnToLoginPage();
                        return;
                    }
                    if (!BrineRio.Common.utils.IsDateTime(AdminLogin[1]))
                    {
                        ReturnToLoginPage();
                        return;
                    }

                    // A still-valid embedded expiry leads to the existence check and a refreshed
                    // cookie; a past one redirects to login.
                    if (DateTime.Parse(AdminLogin[1]) > DateTime.Now)
                    {
                        DataTable dt = DatabaseProvider.GetInstance().GetAdminByName(AdminLogin[0]);
                        if (dt.Rows.Count == 0)
                        {
                            ReturnToLoginPage();
                            return;
                        }
                        // Writes a new cookie whose expiry is one hour from now, keeping the
                        // original ID field.
                        Login(LoginID, AdminLogin[2]);
                    }
                    else
                    {
                        ReturnToLoginPage();
                    }
                }
            }

        }

        /// <summary>
        /// 返回到登录页面
        /// </summary>
        public void ReturnToLoginPage()
        {
            if (System.Web.HttpContext.Current.Request.Cookies["BrineRioLoginID"] != null)
            {
                System.Web.HttpContext.Current.Request.Cookies["BrineRioLoginID"].Expires = DateTime.Now.AddYears(-1);
                System.Web.HttpContext.Current.Request.Cookies.Remove("BrineRioLoginID");
            }
            // The script targets window.top, so a framed page sends the whole window to
            // Login.aspx.
            System.Web.HttpContext.Current.Response.Write("<script language=\"javascript\" type=\"text/javascript\">\n");
            System.Web.HttpContext.Current.Response.Write("window.top.location = \"" + utils.GetTrueVirtualPath() + "Login.aspx\"; ");
            System.Web.HttpContext.Current.Response.Write("</script>\n");
            System.GC.Collect();
            // Ends the request via ThreadAbortException, so statements after any call to this
            // method never run.
            System.Web.HttpContext.Current.Response.End();
        }
        /// <summary>
        /// Redirect script to logout.aspx. With no Response.End, the page continues processing
        /// after it is written.
        /// </summary>
        public void ExitSystem()
        {
            System.Web.HttpContext.Current.Response.Write("<script language=\"javascript\" type=\"text/javascript\">\n");
            System.Web.HttpContext.Current.Response.Write("window.top.location = \"" + utils.GetTrueVirtualPath() + "logout.aspx\"; ");
            System.Web.HttpContext.Current.Response.Write("</script>\n");
            System.GC.Collect();
        }
        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="LoginID">登录ID</param>
        public void Login(string LoginID, string ID)
        {
            string RootUrl = string.Empty;
            string pattern = "http://(?<domain>[^\\/]*)";
            RootUrl = System.Web.HttpContext.Current.Request.Url.ToString();
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m = reg.Match(RootUrl);
            string domain = m.Groups["domain"].Value;
            if (domain.ToLower().IndexOf("localhost") == -1)
            {
                System.Web.HttpContext.Current.Response.Cookies["BrineRioLoginID"].Domain = domain.ToLower().Replace("www.", ""); ;
            }

            HttpCookie objCookie = System.Web.HttpContext.Current.Response.Cookies["BrineRioLoginID"];

            // Encrypts 'LoginID|now+1h|ID'. IsLogin later compares the middle field with the
            // current time.
            objCookie.Value = EncodeCookie(LoginID + "|" + DateTime.Now.AddHours(1).ToString() + "|" + ID);

            // The long browser lifetime means the embedded time alone ends the session.
            objCookie.Expires = DateTime.Now.AddYears(100);
        }

        private string DecodeCookie(string str)
        {
            // Returns the decrypted request login cookie, in the form 'LoginID|expiry|ID'.
            return EncrpytFactory.CreateInstance(SelfKey).Decrypt(CookieLoginID);
        }

        private string EncodeCookie(string LoginID)
        {
            return EncrpytFactory.CreateInstance(SelfKey).Encrypt(LoginID);
        }

        /// <summary>
        /// 获取、设置当前Cookie中的用户登录名
        /// </summary>
        public string CookieLoginID
        {
            get
            {
                // Reads the request cookie and yields an empty string when it is absent. The
                // setter writes the response cookie.
                return System.Web.HttpContext.Current.Request.Cookies["BrineRioLoginID"] == null ? "" : System.Web.HttpContext.Current.Request.Cookies["BrineRioLoginID"].Value;
            }
            set
            {
                System.Web.HttpContext.Current.Response.Cookies["BrineRioLoginID"].Value = value;
            }
        }

        public string UserName { get { return m_username; } set { m_username = value; } }
        string id = string.Empty;
        /// <summary>
        /// Third field of the decrypted cookie, used as the operator in log rows. Indexing [2]
        /// throws when fewer than three fields are present.
        /// </summary>
        public override string ID
        {
            get
            {

                string AdminName = DecodeCookie(CookieLoginID);
                string[] AdminLogin = AdminName.Split('|');
                return AdminLogin[2];


            }

        }
        /// <summary>
        /// 获取当前操作员的LoginID
        /// </summary>
        public string LoginID
        {
            get
            {


                string AdminName = DecodeCookie(CookieLoginID);
                string[] AdminLogin = AdminName.Split('|');
                // Yields the entire decrypted text if it has no '|' separator.
                return AdminLogin[0];

            }
        }
        /// <summary>
        /// 获取当前操作员的操作时间
        /// </summary>
        public string LastActDate
        {
            get
            {
                string AdminName = DecodeCookie(CookieLoginID);
                string[] AdminLogin = AdminName.Split('|');
                // Indexing [1] throws when the decrypted text has no '|' separator.
                return AdminLogin[1];
            }
        }

        /// <summary>
        /// Each log insert is followed by ClearCache, so logging always wipes the template cache
        /// folder and the cache manager.
        /// </summary>
        public void RecordAdminLog(string type, string record, string page)
        {
            BrineRio.Data.DatabaseProvider.GetInstance().InsertAdminLog(
                                      this.ID,
                                     type,
                                    record,
                                    page,
                                    BrineRio.Common.utils.GetTrueIp());
            ClearCache();
        }

        private void ClearCache()
        {
            string itemname = string.Empty;
            itemname = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate();

            // Resolved one directory above the current page. The whole folder, including
            // subfolders, is removed when it exists.
            itemname = Server.MapPath("../template/datacache/" + itemname + "/");
            System.IO.DirectoryInfo Rootdir = new System.IO.DirectoryInfo(itemname);
            if (Rootdir.Exists)
            {
                Rootdir.Delete(true);
            }

            // Flushes the default Enterprise Library cache manager application-wide.
            Microsoft.Practices.EnterpriseLibrary.Caching.CacheManager manager = Microsoft.Practices.EnterpriseLibrary.Caching.CacheFactory.GetCacheManager();
            manager.Flush();
        }


        /// <summary>
        /// Key character chosen by index modulo key length, then XORed with the code. For example,
        /// asc 66, index 4 and key 'abc' use 'b' (98): 66 ^ 98 = 32. A second XOR with the same
        /// index and key gives 66 back.
        /// </summary>
        private int EncodeChar(int asc, int index, string key)
        {
            int PWLen = key.Length;
            string Pw = key.Substring(index % PWLen, 1);
            int PWDec = char.Parse(Pw);
            return asc ^ PWDec;
        }

        private string GetRandomStr()
        {
            // Truncating Ticks to int as the seed makes same-tick calls repeat their value. The
            // result lies between 1111 and 9998 inclusive.
            Random generator = new Random((int)DateTime.Now.Ticks);
            return generator.Next(1111, 9999).ToString();
        }

        private string GetWebResponse(string url)
        {
            string result;
            System.IO.StreamReader sr = null;
            System.IO.StreamWriter sw = null;
            System.Text.Encoding myEncoding = System.Text.Encoding.GetEncoding("utf-8"); ;

            System.Net.WebRequest webRequest = null;
            System.Net.WebResponse webResponse = null;

            // Errors from Create reach the caller, while errors from GetResponse or reading become
            // an empty result.
            webRequest = System.Net.WebRequest.Create(url);

            try
            {
                webResponse = webRequest.GetResponse();

                sr = new System.IO.StreamReader(webResponse.GetResponseStream(), myEncoding);

                result = sr.ReadToEnd();
            }
            catch (System.Exception ex)
            {
                result = "";
            }

            return result;
        }


        public void RecordAdminLog(string type, string desc)
        {
            string page = BrineRio.Common.utils.GetWebPageName();
            // For example, 'Delete' on 'user_list.aspx' with desc '7' is recorded as
            // 'Delete_user_list:7'.
            string record = type + "_" + page.Replace(".aspx", "") + ":" + desc;
            BrineRio.Data.DatabaseProvider.GetInstance().InsertAdminLog(
                                    this.ID,
                                    type,
                                    record,
                                    page,
                                    BrineRio.Common.utils.GetTrueIp());
            ClearCache();
        }

        public void RecordAdminLogForAdd()
        {
            string page = BrineRio.Common.utils.GetWebPageName();
            // For example, 'goods_add.aspx' is recorded as 'Add_goods_add.' with log type 'Add'.
            string record = "Add_" + page.Replace(".aspx", "") + ".";
            BrineRio.Data.DatabaseProvider.GetInstance().InsertAdminLog(
                                    this.ID,
                                    "Add",
                                    record,
                                    page,
                                    BrineRio.Common.utils.GetTrueIp());
            ClearCache();
        }
        #endregion
    }
}
