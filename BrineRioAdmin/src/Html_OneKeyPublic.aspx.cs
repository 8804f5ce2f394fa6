/*
 * Publishes the site as static HTML pages in two stages: one step builds a queue of pages to
 * render in the database, and a later step triggers the site to render them, with progress
 * reported back as bare counts. Page_Load picks one step per request from query-string flags.
 * Count rebuilds the full queue and writes its size, Start regenerates template pages and fires
 * one request per page type, and StartCount writes a progress count. The module2 and
 * StartModulePublic flags run the same queue-then-trigger pair for one selection named by an
 * action value. Every queue builder first clears the shared queue with deletehtml, so the queue
 * step has to run before its matching trigger step. A plain first load copies the selection from
 * the query string into hidden fields and sets the button and notice texts.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Net;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml;
    using BrineRio.Config;
    using BrineRio.Config.Provider;
    using BrineRio.Data;
    using BrineRio.Entity;
    using BrineRio.Template;
    using BrineRio.Web.UI;
    using System.Text.RegularExpressions;
    /// <summary>
    /// One page class serves both the rendered form and the bare step requests that Page_Load
    /// routes by flag; IRequiresSessionState gives those requests read and write access to session
    /// state.
    /// </summary>
    public class Html_Html_OneKeyPublic : BrineRio.Web.UI.AdminPage, IRequiresSessionState
    {
        protected HtmlHead Head1;
        protected Label lblTitleAdd;
        /// <summary>
        /// Filled by InitTitle with a description of the selected publish action, built from the
        /// hidden fields below.
        /// </summary>
        protected Label lblPublicNotice;
        /// <summary>
        /// Its markup text holds a {$i} placeholder that BindData replaces with the number of
        /// entries still waiting; the label is made visible only when that number is non-zero.
        /// </summary>
        protected Label Status;
        /// <summary>
        /// These hidden fields hold the publish selection copied from the query string by BindData;
        /// InitTitle reads Action, TopCount, StartID, EndID, StartDate and EndDate back from them,
        /// and the module2 handlers read the same key names from Request.Form.
        /// </summary>
        protected HtmlInputHidden StartID;
        protected HtmlInputHidden EndID;
        protected HtmlInputHidden StartDate;
        protected HtmlInputHidden EndDate;
        protected HtmlInputHidden CategoryID;
        protected HtmlInputHidden TopCount;
        protected HtmlInputHidden Action;
        /// <summary>
        /// Page_Load and BindData both change this button's text, and Page_Load may also replace
        /// its click handler.
        /// </summary>
        protected HtmlInputButton btnCreate;
        /// <summary>
        /// Shown only by BindData, and only when entries are still waiting in the queue.
        /// </summary>
        protected HtmlInputButton btnGoOn;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        /// <summary>
        /// The flags are tested in a fixed order. Each flag except module ends the response, and
        /// Response.End stops the request at that point, so a request carrying several flags runs
        /// only the first of them that matches.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Writes only the integer from GetPubCount as the whole response body, so the caller
            // gets a bare number rather than a page.
            if (Request.QueryString["Count"] == "true")
            {

                Response.Write(GetPubCount());
                Response.End();
            }
            // Writes nothing; the work is regenerating template pages and sending the page
            // requests, which finish after this response has ended.
            if (Request.QueryString["Start"] == "true")
            {

                StartPublicPage();
                Response.End();
            }

            // A progress poll that writes the count GetPublicCount returns for status "1", with no
            // page markup.
            if (Request.QueryString["StartCount"] == "true")
            {

                Response.Write(CountPublic());
                Response.End();
            }

            // Does not end the response, so the normal first-load path below still runs. BindData
            // can then overwrite this button text when entries are waiting, but the onclick set
            // here stays in place.
            if (Request.QueryString["module"] == "true")
            {
                btnCreate.Value = "开始发布";
                btnCreate.Attributes.Add("onclick", "ModulePublicData()");

            }
            // The queue step of the single-selection flow; InitData reads the action from the
            // posted form.
            if (Request.QueryString["module2"] == "true")
            {

                InitData();
                Response.End();
            }

            // The trigger step of the single-selection flow; InitPage reads the action from the
            // query string and requests the matching page types.
            if (Request.QueryString["StartModulePublic"] == "true")
            {
                InitPage();
                Response.End();
            }


            // BindData must run before InitTitle, because InitTitle switches on Action.Value,
            // which BindData has just copied from the query string.
            if (!IsPostBack)
            {
                this.BindData();
                InitTitle();
            }
        }


        /// <summary>
        /// 初始化继续发布按钮
        /// </summary>
        private void BindData()
        {
            // The string argument selects a status; here "0" counts the entries not yet published,
            // which decides whether the continue option appears.
            int Count = DatabaseProvider.GetInstance().GetPublicCount("0");

            if (Count != 0)
            {
                //还有未更新的文件，显示继续发布按钮
                Status.Visible = true;
                // For example, with 37 waiting entries a text containing {$i} shows 37 in its
                // place; text without the placeholder is left unchanged.
                Status.Text = Status.Text.Replace("{$i}", Count.ToString());

                // A non-zero count turns the main button into a restart and reveals btnGoOn
                // alongside it.
                btnCreate.Value = "重新发布";
                btnGoOn.Visible = true;
            }

            // A missing query key gives null here, and InitTitle treats a null Action as an empty
            // string that matches no case.
            Action.Value = Request.QueryString["action"];
            StartID.Value = Request.QueryString["StartID"];
            EndID.Value = Request.QueryString["EndID"];
            StartDate.Value = Request.QueryString["StartDate"];
            EndDate.Value = Request.QueryString["EndDate"];
            CategoryID.Value = Request.QueryString["CategoryID"];
            TopCount.Value = Request.QueryString["TopCount"];
        }

        /// <summary>
        /// Rebuilds the complete publish queue and returns the size that GetHtmlPubCount reports.
        /// InsertNewHtmlXml pairs a source page URL with an output file name, while InsertNewHtml
        /// queues a page type, a record key and a page number, where "0" is the unnumbered page and
        /// 1 to n are the numbered pages.
        /// </summary>
        public int GetPubCount()
        {
            // With goon=true the existing queue is left untouched and only its count is returned,
            // which lets an interrupted run continue. Any other value wipes the queue and rebuilds
            // it from the current data.
            if (Request.QueryString["goon"] != "true")
            {
                // Clearing first means the inserts below start from an empty queue, so entries
                // left from an earlier run are not kept.
                DatabaseProvider.GetInstance().deletehtml();
                DatabaseProvider.GetInstance().InsertNewHtmlXml("index.aspx", "index.html");

                DatabaseProvider.GetInstance().InsertNewHtmlXml("articleindex.aspx", "articleindex.html");
                int pagenum = 1;
                // The count comes back as a string and is parsed here; a non-numeric value makes
                // int.Parse throw and aborts the rebuild part way through.
                int countnum = int.Parse(DatabaseProvider.GetInstance().GetIndexarticlelist("0"));
                // Ten entries per page; for example, 25 articles give 3 numbered article index
                // pages.
                pagenum = getpagecount(countnum, 10);
                // When the count is 0, getpagecount returns 0 and this loop queues no numbered
                // pages.
                for (int j = 1; j <= pagenum; j++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("articleindex", "0", j.ToString());
                }


                DatabaseProvider.GetInstance().InsertNewHtmlXml("mallindex.aspx", "mallindex.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("activityindex.aspx", "activityindex.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("guideindex.aspx", "guideindex.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("list.aspx", "list.html");

                DatabaseProvider.GetInstance().InsertNewHtmlXml("couponindex.aspx", "couponindex.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("scoreindex.aspx", "scoreindex.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("groupbuyindex.aspx", "groupbuyindex.html");

                DatabaseProvider.GetInstance().InsertNewHtmlXml("helpindex.aspx", "helpindex.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("shippingadvice.aspx", "shippingadvice.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("subscription.aspx", "subscription.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("poll.aspx", "poll.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("message.aspx", "message.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("pswback.aspx", "pswback.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("noticelist.aspx", "noticelist.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("snatchindex.aspx", "snatchindex.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("mallindex.aspx", "mallindex.html");

                pagenum = 1;
                // The main index pages are counted with GetIndexcategorycount for "0" and paged
                // ten to a page.
                countnum = int.Parse(DatabaseProvider.GetInstance().GetIndexcategorycount("0"));
                pagenum = getpagecount(countnum, 10);
                for (int j = 1; j <= pagenum; j++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("mallindex", "0", j.ToString());
                }

                DatabaseProvider.GetInstance().InsertNewHtmlXml("binderlist.aspx", "binderlist.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("brandindex.aspx", "brandindex.html");

                pagenum = 1;
                // This count is a fixed 50 rather than a database value, so brandindex always gets
                // 5 numbered pages.
                countnum = 50;
                pagenum = getpagecount(countnum, 10);
                for (int j = 1; j <= pagenum; j++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("brandindex", "0", j.ToString());
                }

                // Four extra brand index pages, each selected by a letter range through the r
                // parameter and written to its own file.
                DatabaseProvider.GetInstance().InsertNewHtmlXml("brandindex.aspx?r=a-f", "brandindex_a-f.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("brandindex.aspx?r=g-l", "brandindex_g-l.html");

                DatabaseProvider.GetInstance().InsertNewHtmlXml("brandindex.aspx?r=m-r", "brandindex_m-r.html");
                DatabaseProvider.GetInstance().InsertNewHtmlXml("brandindex.aspx?r=s-z", "brandindex_s-z.html");
                //发布全部商品列表页面
                DatabaseProvider.GetInstance().InsertNewHtmlXml("list.aspx", "list.html");
                DataTable dt = DatabaseProvider.GetInstance().GetProductAll();
                pagenum = 1;
                countnum = dt.Rows.Count;
                // The full product list uses 20 items per page; for example, 45 products give 3
                // pages, written as list-1.html to list-3.html.
                pagenum = getpagecount(countnum, 20);
                for (int j = 1; j <= pagenum; j++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtmlXml("list.aspx?page=" + j, "list-" + j + ".html");
                }


                // For each category this queues the unnumbered Category page, then numbered pages
                // at ten products per page based on that category's own count.
                DataTable categoryTable = DatabaseProvider.GetInstance().GetCategoryAll();
                for (int i = 0; i < categoryTable.Rows.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("Category", categoryTable.Rows[i]["ID"].ToString(), "0");

                    int pagenum1 = 1;
                    int countnum1 = int.Parse(DatabaseProvider.GetInstance().GetIndexcategorycount(categoryTable.Rows[i]["ID"].ToString()));
                    pagenum1 = getpagecount(countnum1, 10);
                    for (int j = 1; j <= pagenum1; j++)
                    {
                        DatabaseProvider.GetInstance().InsertNewHtml("Category", categoryTable.Rows[i]["ID"].ToString(), j.ToString());
                    }


                }
                // The List pages repeat the Category pass with the same per-category counts, so
                // each category gets matching Category and List page sets.
                categoryTable = DatabaseProvider.GetInstance().GetCategoryAll();
                for (int i = 0; i < categoryTable.Rows.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("List", categoryTable.Rows[i]["ID"].ToString(), "0");
                    int pagenum1 = 1;
                    int countnum1 = int.Parse(DatabaseProvider.GetInstance().GetIndexcategorycount(categoryTable.Rows[i]["ID"].ToString()));
                    pagenum1 = getpagecount(countnum1, 10);
                    for (int j = 1; j <= pagenum1; j++)
                    {
                        DatabaseProvider.GetInstance().InsertNewHtml("List", categoryTable.Rows[i]["ID"].ToString(), j.ToString());
                    }

                }
                DataTable productTable = DatabaseProvider.GetInstance().GetProductAll();
                for (int i = 0; i < productTable.Rows.Count; i++)
                {
                    // Products have no numbered pages; only page "0" is queued for each product.
                    DatabaseProvider.GetInstance().InsertNewHtml("Product", productTable.Rows[i]["ID"].ToString(), "0");


                }


                DataTable brandTable = DatabaseProvider.GetInstance().GetBrandAll();
                for (int i = 0; i < brandTable.Rows.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("Brand", brandTable.Rows[i]["ID"].ToString(), "0");

                    int pagenum1 = 1;


                    // The page count per brand is fixed at getpagecount(100, 20), which is 5,
                    // whatever the number of products the brand has.
                    pagenum1 = getpagecount(100, 20);
                    for (int j = 1; j <= pagenum1; j++)
                    {
                        DatabaseProvider.GetInstance().InsertNewHtml("Brand", brandTable.Rows[i]["ID"].ToString(), j.ToString());
                    }


                }

                //帮助中心
                DataTable helpTable = DatabaseProvider.GetInstance().GetHelp();
                for (int i = 0; i < helpTable.Rows.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("Help", helpTable.Rows[i]["ID"].ToString(), "0");
                }

                //团购
                DataTable groupTable = DatabaseProvider.GetInstance().GetGroupAll();
                for (int i = 0; i < groupTable.Rows.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("GroupBuy", groupTable.Rows[i]["ID"].ToString(), "0");
                }
                //活动专题
                DataTable actTable = DatabaseProvider.GetInstance().GetIndexactivitysearch("1000", "id", "desc", "0", "*");
                for (int i = 0; i < actTable.Rows.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("Act", actTable.Rows[i]["ID"].ToString(), "0");
                    // Each activity gets page "0" plus a fixed 10 numbered pages.
                    for (int j = 1; j <= 10; j++)
                    {
                        DatabaseProvider.GetInstance().InsertNewHtml("Act", actTable.Rows[i]["ID"].ToString(), j.ToString());
                    }
                }
                //导购
                DataTable guideTable = DatabaseProvider.GetInstance().GetIndexguidesearch("1000", "id", "desc", "0", "*");
                for (int i = 0; i < guideTable.Rows.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("Guide", guideTable.Rows[i]["ID"].ToString(), "0");
                }

                //帮助类别
                DataTable helpcategoryTable = DatabaseProvider.GetInstance().GetHelpCategory();
                for (int i = 0; i < helpcategoryTable.Rows.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("HelpList", helpcategoryTable.Rows[i]["ID"].ToString(), "0");
                }

                //夺宝骑兵
                DataTable snatchTable = DatabaseProvider.GetInstance().GetIndexsnatchsearch("1000", "id", "desc", "0", "*");
                for (int i = 0; i < snatchTable.Rows.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("Snatch", snatchTable.Rows[i]["ID"].ToString(), "0");
                }

                //信息
                DataTable infoTable = DatabaseProvider.GetInstance().GetInfo();
                for (int i = 0; i < infoTable.Rows.Count; i++)
                {
                    // Info entries are keyed by their ByName column instead of ID, so the Content
                    // pages are queued by name.
                    DatabaseProvider.GetInstance().InsertNewHtml("Content", infoTable.Rows[i]["ByName"].ToString(), "0");
                }


                DataTable noticeTable = DatabaseProvider.GetInstance().GetNoticeAll();
                for (int i = 0; i < noticeTable.Rows.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("Notice", noticeTable.Rows[i]["ID"].ToString(), "0");
                }

                DataTable articleTable = DatabaseProvider.GetInstance().GetArticleAll(-1L, null, "", "");
                for (int i = 0; i < articleTable.Rows.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("Article", articleTable.Rows[i]["ID"].ToString(), "0");
                }

                DataTable aartCategoryTable = DatabaseProvider.GetInstance().GetArticleCategoryAll(-1L);
                for (int i = 0; i < aartCategoryTable.Rows.Count; i++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("ArticleList", aartCategoryTable.Rows[i]["ID"].ToString(), "0");

                    int pagenum2 = 1;
                    int countnum2 = int.Parse(DatabaseProvider.GetInstance().GetIndexarticlelist(aartCategoryTable.Rows[i]["ID"].ToString()));
                    // Article categories are paged 14 to a page; for example, 30 articles give 3
                    // numbered pages.
                    pagenum2 = getpagecount(countnum2, 14);
                    for (int j = 1; j <= pagenum2; j++)
                    {
                        DatabaseProvider.GetInstance().InsertNewHtml("ArticleList", aartCategoryTable.Rows[i]["ID"].ToString(), j.ToString());
                    }
                }
            }


            // Reached on both paths, so with goon=true the caller gets the size of the queue left
            // from the earlier run.
            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        /// <summary>
        /// Ceiling division: the number of pages needed to show pagetotal items at pagenum items
        /// per page. Every caller in this class passes 10, 14 or 20 as the page size, and a size of
        /// 0 would throw DivideByZeroException.
        /// </summary>
        public int getpagecount(int pagetotal, int pagenum)
        {
            int pagecount = 1;
            // Any remainder adds one partial page. For example, 25 items at 10 per page give 2
            // full pages plus 1, which is 3, while 20 give exactly 2 and 0 give 0.
            if (pagetotal % pagenum != 0)
            {
                pagecount = (pagetotal / pagenum) + 1;
            }
            else
            {
                pagecount = (pagetotal / pagenum);
            }
            return pagecount;
        }

        /// <summary>
        /// 开始发布大厅静态页面
        /// </summary>
        public void StartPublicPage()
        {

            // Runs first, so the pages under the template's page folder are rebuilt from their
            // HTML before HtmlProvider and the page requests below run.
            CreateCacheFile();


            string pathstr = Request.Url.ToString();
            string pattern = @"http://(?<domain>[^\/]*)";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m = reg.Match(pathstr);

            pathstr = "http://" + m.Groups["domain"].Value + "/";

            // The selected template name comes from the database with a trailing slash added,
            // ready to be used as a folder prefix.
            string tplName = DatabaseProvider.GetInstance().GetSelectedTemplate() + "/";
            // The config file path is resolved against this page's folder, so it sits one level up
            // from the admin folder.
            string configPath = this.Server.MapPath("../BrineRio.Config");
            XmlDocument reader = new XmlDocument();
            reader.Load(configPath);
            // Every slash is stripped and a single trailing one is added; for example, a
            // VirtualPath of "/shop/" becomes "shop/", which is then joined directly after the
            // root URL.
            string virPath = reader.SelectSingleNode("BaseConfigInfo/VirtualPath").InnerText.Replace("/", "") + "/";

            // HtmlProvider receives the virtual path and template folder, and Create is called
            // before any page request is sent.
            HtmlProvider html = new HtmlProvider();

            html.VirtualPath = virPath;
            html.Tpl = tplName;
            html.Create();


            // Each request below is started with BeginGetResponse, and the method returns without
            // waiting for any of them. The callback only closes each response, unread. A
            // failing page type is not reported to the caller, and Response.End in Page_Load can
            // run while requests are still in flight.
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "mallindex.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            // Each URL joins the site root, the virtual path folder and the page name, followed by
            // adminact=module; the page types that use numbered pages in the queue are all among
            // the pages requested here.
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "articleindex.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "List.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Category.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Product.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Brand.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "BrandIndex.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Article.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Help.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Helplist.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "GroupBuy.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Act.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Guide.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "HelpList.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Snatch.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Content.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Notice.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Article.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);
            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "ArticleList.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);

            
        }

        /// <summary>
        /// Regenerates a page for each HTML file directly inside template/&lt;selected
        /// template&gt;/page; the template name is read from the database, as it is in
        /// StartPublicPage.
        /// </summary>
        private void CreateCacheFile()
        {
            string tplName = DatabaseProvider.GetInstance().GetSelectedTemplate();
            tplName = Server.MapPath("../template/" + tplName + "/page");

            DirectoryInfo dir = new DirectoryInfo(tplName);
            // When the folder is missing, nothing is regenerated and no error is raised.
            if (dir.Exists)
            {
                string[] files = Directory.GetFiles(tplName);
                foreach (string file in files)
                {
                    // The test is on the lowercased full path containing ".html" anywhere, not
                    // only at the end.
                    if (file.ToLower().IndexOf(".html") != -1)
                    {
                        // The page name is the lowercased file name with ".html" removed; for
                        // example, "Product.html" becomes "product".
                        CreateAspx(Path.GetFileName(file).ToLower().Replace(".html", ""));
                    }
                }
            }
        }

        /// <summary>
        /// Builds one page from its template through XTemplate. The template name, virtual path and
        /// view mode come from the base config object rather than from the database value used by
        /// CreateCacheFile.
        /// </summary>
        private void CreateAspx(string pageName)
        {
            string tplName = string.Empty;
            string virPath = string.Empty;
            string viewmode = string.Empty;

            BaseConfigInfo configinfo = BrineRio.Config.Provider.BaseConfigInfoProvider.GetRealBaseConfig();

            XTemplate xtemplate = new XTemplate();
            tplName = configinfo.TemplatePath;
            virPath = configinfo.VirtualPath;
            viewmode = configinfo.ViewMode;
            

            // All four paths are relative to this page's folder: generated .aspx files go to
            // ../temp, templates come from ../template, and HTML output goes to ../cache.
            xtemplate.AspxPath = "../temp";
            xtemplate.TplPath = "../template";
            xtemplate.TplName = tplName;
            xtemplate.HtmlPath = "../cache";
            xtemplate.WebUrl = virPath;

            xtemplate.CacheTime = 0;
            xtemplate.ViewMode = viewmode;
            // Called once per matching template file, so the generation cost grows with the number
            // of pages in the template folder.
            xtemplate.CreateTpl(pageName);
        }

        /// <summary>
        /// Nothing is read from the result, and nothing is signalled back to the page; the response
        /// is only closed.
        /// </summary>
        private static void RespCallback(IAsyncResult ar)
        {
            // 关闭应答，否则连到本站的连接一直占着，后面的请求等不到连接
            try { ((WebRequest)ar.AsyncState).EndGetResponse(ar).Close(); } catch (WebException) { }
        }



        /// <summary>
        /// The counterpart of the "0" count in BindData; its value is what the StartCount poll
        /// returns.
        /// </summary>
        public int CountPublic()
        {
            return DatabaseProvider.GetInstance().GetPublicCount("1");
        }


        /// <summary>
        /// The queue step for one selection. It clears the template's data cache, then rebuilds the
        /// publish queue for the posted action and writes the new queue size as the whole response.
        /// </summary>
        public void InitData()
        {

            // A missing action becomes an empty string and falls to the default branch.
            // Lowercasing lets mixed-case action values match the cases.
            string act = Request.Form["action"] == null ? "" : Request.Form["action"].ToLower();
            string clearpath = string.Empty;
            clearpath = DatabaseProvider.GetInstance().GetSelectedTemplate();
            // This runs before the switch for every action, including unknown ones, so any module2
            // request removes the cached data folder of the selected template.
            clearpath = Server.MapPath("../template/datacache/" + clearpath + "/");
            DirectoryInfo dir1 = new DirectoryInfo(clearpath);
            if (dir1.Exists == true)
            {
                // Delete(true) removes the folder together with all its files and subfolders.
                dir1.Delete(true);
            }



            // Every named case calls a builder that starts with deletehtml, so the queue holds
            // only the new selection, and the builder's count is written as the response.
            switch (act)
            {
                case "index":
                    Response.Write(this.GetIndexCount());
                    break;
                case "productall":
                    Response.Write(this.GetProductAllCount());
                    break;
                case "topproduct":
                    Response.Write(this.GetProductTopCount());
                    break;
                case "idproduct":
                    Response.Write(this.GetProductIDCount());
                    break;
                case "listproduct":
                    Response.Write(this.GetProductListCount());
                    break;
                case "dateproduct":
                    Response.Write(this.GetProductDateCount());
                    break;
                case "categoryall":
                    Response.Write(this.GetCategoryAllCount());
                    break;
                case "listcategory":
                    Response.Write(this.GetListCategoryCount());
                    break;
                case "articleall":
                    Response.Write(this.GetArticleAllCount());
                    break;
                case "toparticle":
                    Response.Write(this.GetArticleTopCount());
                    break;
                case "idarticle":
                    Response.Write(this.GetArticleIDCount());
                    break;
                case "datearticle":
                    Response.Write(this.GetArticleDateCount());
                    break;
                case "listarticle":
                    Response.Write(this.GetArticleListCount());
                    break;
                case "articlecategoryall":
                    Response.Write(this.GetArticleCategoryAllCount());
                    break;
                case "listarticlecategory":
                    Response.Write(this.GetListArticleCategoryCount());
                    break;
                case "brandall":
                    Response.Write(this.GetBrandCount());
                    break;
                case "helpcategoryall":
                    // GetRecordCount pairs the page type to queue with the table that supplies the
                    // record IDs; the two names differ in case and wording, so both have to be
                    // passed.
                    Response.Write(this.GetRecordCount("HelpList", "helpCategory"));
                    break;
                case "helpall":
                    Response.Write(this.GetRecordCount("Help", "help"));
                    break;

                case "actall":
                    Response.Write(this.GetRecordCount("Act", "activity"));
                    break;
                case "groupbuyall":
                    Response.Write(this.GetRecordCount("GroupBuy", "groupbuy"));
                    break;
                case "snatchall":
                    Response.Write(this.GetRecordCount("Snatch", "snatch"));
                    break;
                case "noticeall":
                    Response.Write(this.GetRecordCount("Notice", "notice"));
                    break;

                case "infoall":
                    Response.Write(this.GetInfoCount());
                    break;

                case "guideall":
                    Response.Write(this.GetRecordCount("Guide", "guide"));
                    break;
                // The default branch rebuilds the full queue through GetPubCount, keeping it when
                // goon=true is in the query, but writes no count to the response.
                default:
                    GetPubCount();
                    break;
            }

        }

        /// <summary>
        /// Each comma-separated CategoryID item is used as a page name, so a value of
        /// "index,mallindex" queues index.aspx as index.html and mallindex.aspx as mallindex.html.
        /// </summary>
        private int GetIndexCount()
        {

            // A missing CategoryID field is null here, and calling Split on it throws before the
            // queue is cleared.
            string[] categoryids = Request.Form["CategoryID"].Split(',');

            DatabaseProvider.GetInstance().deletehtml();
            for (int i = 0; i < categoryids.Length; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtmlXml(categoryids[i] + ".aspx", categoryids[i] + ".html");
            }


            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        /// <summary>
        /// Queues page "0" of every product and returns the new queue size.
        /// </summary>
        private int GetProductAllCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            DataTable table = DatabaseProvider.GetInstance().GetProductAll();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("Product", table.Rows[i]["ID"].ToString(), "0");
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        private int GetProductTopCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            // TopCount is passed through unchanged as a string, and the number of products queued
            // is whatever GetProductTopCount returns for it.
            DataTable table = DatabaseProvider.GetInstance().GetProductTopCount(Request.Form["TopCount"]);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("Product", table.Rows[i]["ID"].ToString(), "0");
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        private int GetProductIDCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            // StartID and EndID are passed through unchanged as strings to select the product
            // range.
            DataTable table = DatabaseProvider.GetInstance().GetProductIDCount(Request.Form["StartID"], Request.Form["EndID"]);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("Product", table.Rows[i]["ID"].ToString(), "0");
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        /// <summary>
        /// Queues each product found in any of the posted categories, counting each product once.
        /// </summary>
        private int GetProductListCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            string[] sValue = Request.Form["CategoryID"].Split(',');
            DataTable maintable = new DataTable();
            maintable.Columns.Add("id");
            for (int i = 0; i < sValue.Length; i++)
            {
                // IDs from all categories are gathered into one single-column table, so a product
                // in two categories appears twice at this stage.
                DataTable dt = DatabaseProvider.GetInstance().GetProductIDByCategoryID(sValue[i]);
                foreach (DataRow dr in dt.Rows)
                {
                    // ImportRow copies only the columns whose names match, which here is the
                    // single "id" column.
                    maintable.ImportRow(dr);
                }
            }

            DataView dv = maintable.DefaultView;
            // ToTable with distinct set to true keeps one row per id; for example, if categories 3
            // and 5 both contain product 12, it is queued once.
            dv = dv.Table.DefaultView.ToTable(true, new string[] { "id" }).DefaultView;

            for (int i = 0; i < dv.Table.Rows.Count; i++)
            {
                // Reading "ID" finds the "id" column because DataTable column lookup falls back to
                // a case-insensitive match.
                DatabaseProvider.GetInstance().InsertNewHtml("Product", dv.Table.Rows[i]["ID"].ToString(), "0");
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        private int GetProductDateCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            // Only the last two search arguments, the posted date range, are filled; all the other
            // filters are passed as empty strings.
            DataTable table = DatabaseProvider.GetInstance().GetProductSearch("", "", "", "", "", "", "", "", "", "", "", "", Request.Form["StartDate"], Request.Form["EndDate"]);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("Product", table.Rows[i]["ID"].ToString(), "0");
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        /// <summary>
        /// Uses the same rules as the category part of GetPubCount, queuing Category and List pages
        /// at ten per page for every category.
        /// </summary>
        private int GetCategoryAllCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            DataTable categoryTable = DatabaseProvider.GetInstance().GetCategoryAll();
            for (int i = 0; i < categoryTable.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("Category", categoryTable.Rows[i]["ID"].ToString(), "0");

                int pagenum = 1;
                int countnum = int.Parse(DatabaseProvider.GetInstance().GetIndexcategorycount(categoryTable.Rows[i]["ID"].ToString()));
                pagenum = getpagecount(countnum, 10);
                for (int j = 1; j <= pagenum; j++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("Category", categoryTable.Rows[i]["ID"].ToString(), j.ToString());
                }


            }

            categoryTable = DatabaseProvider.GetInstance().GetCategoryAll();
            for (int i = 0; i < categoryTable.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("List", categoryTable.Rows[i]["ID"].ToString(), "0");

                int pagenum = 1;
                int countnum = int.Parse(DatabaseProvider.GetInstance().GetIndexcategorycount(categoryTable.Rows[i]["ID"].ToString()));
                pagenum = getpagecount(countnum, 10);
                for (int j = 1; j <= pagenum; j++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("List", categoryTable.Rows[i]["ID"].ToString(), j.ToString());
                }


            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        /// <summary>
        /// Does the same as GetCategoryAllCount, but only for the categories GetCategoryById
        /// returns for the posted CategoryID.
        /// </summary>
        private int GetListCategoryCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            DataTable categoryTable = DatabaseProvider.GetInstance().GetCategoryById(Request.Form["CategoryID"]);
            for (int i = 0; i < categoryTable.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("Category", categoryTable.Rows[i]["ID"].ToString(), "0");

                int pagenum = 1;
                int countnum = int.Parse(DatabaseProvider.GetInstance().GetIndexcategorycount(categoryTable.Rows[i]["ID"].ToString()));
                pagenum = getpagecount(countnum, 10);
                for (int j = 1; j <= pagenum; j++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("Category", categoryTable.Rows[i]["ID"].ToString(), j.ToString());
                }


            }

            // The categories are queried a second time for the List pass, with the same posted
            // value as the first pass.
            DataTable categoryTable1 = DatabaseProvider.GetInstance().GetCategoryById(Request.Form["CategoryID"]);
            for (int i = 0; i < categoryTable1.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("List", categoryTable1.Rows[i]["ID"].ToString(), "0");
                int pagenum = 1;
                int countnum = int.Parse(DatabaseProvider.GetInstance().GetIndexcategorycount(categoryTable1.Rows[i]["ID"].ToString()));
                pagenum = getpagecount(countnum, 10);
                for (int j = 1; j <= pagenum; j++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("List", categoryTable1.Rows[i]["ID"].ToString(), j.ToString());
                }
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        /// <summary>
        /// Article IDs come from GetRecordByTabName, and only page "0" is queued for each article.
        /// </summary>
        private int GetArticleAllCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            DataTable table = DatabaseProvider.GetInstance().GetRecordByTabName("Article");
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("Article", table.Rows[i]["ID"].ToString(), "0");
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        /// <summary>
        /// Same pattern as GetProductTopCount, but for articles.
        /// </summary>
        private int GetArticleTopCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            DataTable table = DatabaseProvider.GetInstance().GetArticleTopCount(Request.Form["TopCount"]);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("Article", table.Rows[i]["ID"].ToString(), "0");
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        /// <summary>
        /// Queues the four letter-range brand index pages plus each brand's page "0" and its fixed
        /// 5 numbered pages. Unlike GetPubCount, it does not queue brandindex.aspx itself or its
        /// numbered pages.
        /// </summary>
        private int GetBrandCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            DatabaseProvider.GetInstance().InsertNewHtmlXml("brandindex.aspx?r=a-f", "brandindex_a-f.html");
            DatabaseProvider.GetInstance().InsertNewHtmlXml("brandindex.aspx?r=g-l", "brandindex_g-l.html");

            DatabaseProvider.GetInstance().InsertNewHtmlXml("brandindex.aspx?r=m-r", "brandindex_m-r.html");
            DatabaseProvider.GetInstance().InsertNewHtmlXml("brandindex.aspx?r=s-z", "brandindex_s-z.html");

            DataTable table = DatabaseProvider.GetInstance().GetRecordByTabName("Brand");
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("brand", table.Rows[i]["ID"].ToString(), "0");

                int pagenum = 1;
                // getpagecount(100, 20) is always 5, so the number of brand pages does not depend
                // on the data.
                pagenum = getpagecount(100, 20);
                for (int j = 1; j <= pagenum; j++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("Brand", table.Rows[i]["ID"].ToString(), j.ToString());
                }
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        private int GetArticleIDCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            // The posted ID range is passed through as strings, as in GetProductIDCount.
            DataTable table = DatabaseProvider.GetInstance().GetArticleIDCount(Request.Form["StartID"], Request.Form["EndID"]);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("Article", table.Rows[i]["ID"].ToString(), "0");
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        /// <summary>
        /// Merges and de-duplicates article IDs across the posted categories, in the same way as
        /// GetProductListCount does for products.
        /// </summary>
        private int GetArticleListCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            string[] sValue = Request.Form["CategoryID"].Split(',');
            DataTable maintable = new DataTable();
            maintable.Columns.Add("id");
            for (int i = 0; i < sValue.Length; i++)
            {
                DataTable dt = DatabaseProvider.GetInstance().GetArticleIDByCategoryID(sValue[i]);
                foreach (DataRow dr in dt.Rows)
                {
                    maintable.ImportRow(dr);
                }
            }
            
            DataView dv = maintable.DefaultView;
            dv = dv.Table.DefaultView.ToTable(true,new string []{"id"}).DefaultView;
            for (int i = 0; i < dv.Table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("Article", dv.Table.Rows[i]["ID"].ToString(), "0");
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        private int GetArticleDateCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            // The posted StartDate and EndDate are passed through unparsed.
            DataTable table = DatabaseProvider.GetInstance().GetArticleIDByDate(Request.Form["StartDate"], Request.Form["EndDate"]);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("Article", table.Rows[i]["ID"].ToString(), "0");
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        /// <summary>
        /// Queues every article category's page "0" plus numbered pages at 14 per page, matching
        /// the article category part of GetPubCount.
        /// </summary>
        private int GetArticleCategoryAllCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            DataTable table = DatabaseProvider.GetInstance().GetArticleCategoryAll(-1L);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("ArticleList", table.Rows[i]["ID"].ToString(), "0");

                int pagenum = 1;
                int countnum = int.Parse(DatabaseProvider.GetInstance().GetIndexarticlelist(table.Rows[i]["ID"].ToString()));
                pagenum = getpagecount(countnum, 14);
                for (int j = 1; j <= pagenum; j++)
                {
                    DatabaseProvider.GetInstance().InsertNewHtml("ArticleList", table.Rows[i]["ID"].ToString(), j.ToString());
                }

            }
            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        /// <summary>
        /// Queues only page "0" for the posted article category, with no numbered pages, unlike
        /// GetArticleCategoryAllCount.
        /// </summary>
        private int GetListArticleCategoryCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            DataTable table = DatabaseProvider.GetInstance().GetArticleCategoryByID(Request.Form["CategoryID"]);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("ArticleList", table.Rows[i]["ID"].ToString(), "0");
            }
            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        /// <summary>
        /// Generic builder: every row in the named table is queued as page "0" of the given page
        /// type, keyed by its ID column.
        /// </summary>
        private int GetRecordCount(string act, string tabname)
        {
            DatabaseProvider.GetInstance().deletehtml();
            DataTable table = DatabaseProvider.GetInstance().GetRecordByTabName(tabname);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml(act, table.Rows[i]["ID"].ToString(), "0");
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }

        /// <summary>
        /// Info records are keyed by ByName, which is why they cannot go through GetRecordCount and
        /// its ID column.
        /// </summary>
        private int GetInfoCount()
        {
            DatabaseProvider.GetInstance().deletehtml();
            DataTable table = DatabaseProvider.GetInstance().GetInfo();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DatabaseProvider.GetInstance().InsertNewHtml("Content", table.Rows[i]["ByName"].ToString(), "0");
            }

            return DatabaseProvider.GetInstance().GetHtmlPubCount();
        }


        /// <summary>
        /// The trigger step for one selection. It maps the action to the page types to request, and
        /// several actions share a trigger because they differ only in which records were queued.
        /// </summary>
        public void InitPage()
        {
            // The action is read from the query string here, while InitData reads it from the
            // posted form, so the caller has to supply it in both places.
            string act = Request.QueryString["action"] == null ? "" : Request.QueryString["action"].ToLower();
            switch (act)
            {
                case "index":
                    PublicIndexPage();
                    break;
                case "productall":
                case "topproduct":
                case "idproduct":
                case "listproduct":
                case "dateproduct":
                    PublicProductPage();
                    break;
                case "categoryall":
                case "listcategory":
                    PublicCategoryPage();
                    break;
                case "articleall":
                case "toparticle":
                case "idarticle":
                case "listarticle":
                case "datearticle":
                    PublicArticlePage();
                    break;
                case "articlecategoryall":
                case "listarticlecategory":
                    PublicArticleCategoryPage();
                    break;
                // Brands run HtmlProvider through PublicIndexPage and then request both the brand
                // pages and the brand index pages.
                case "brandall":
                    PublicIndexPage();
                    PublicCommonPage("Brand");
                    PublicCommonPage("BrandIndex");
                    break;
                case "helpcategoryall":
                    PublicCommonPage("HelpList");
                    break;
                case "helpall":
                    PublicCommonPage("Help");
                    break;
                case "actall":
                    PublicCommonPage("Act");
                    break;
                case "groupbuyall":
                    PublicCommonPage("GroupBuy");
                    break;
                case "snatchall":
                    PublicCommonPage("Snatch");
                    break;
                case "noticeall":
                    PublicCommonPage("Notice");
                    break;
                case "infoall":
                    PublicCommonPage("Content");
                    break;
                case "guideall":
                    PublicCommonPage("Guide");
                    break;
                // An unknown or empty action triggers nothing, and the response stays empty.
                default:
                    break;
            }
        }

        /// <summary>
        /// Sends no HTTP request: it configures HtmlProvider with the virtual path and template
        /// folder and calls Create, which is the same step StartPublicPage runs before its
        /// requests.
        /// </summary>
        private void PublicIndexPage()
        {

            string pathstr = Request.Url.ToString();
            string pattern = @"http://(?<domain>[^\/]*)";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m = reg.Match(pathstr);

            pathstr = "http://" + m.Groups["domain"].Value + "/";

            string tplName = DatabaseProvider.GetInstance().GetSelectedTemplate() + "/";
            string configPath = this.Server.MapPath("../BrineRio.Config");
            XmlDocument reader = new XmlDocument();
            reader.Load(configPath);
            string virPath = reader.SelectSingleNode("BaseConfigInfo/VirtualPath").InnerText.Replace("/", "") + "/";

            HtmlProvider html = new HtmlProvider();

            html.VirtualPath = virPath;
            html.Tpl = tplName;
            html.Create();
        }

        /// <summary>
        /// Resolves the site root and virtual path as StartPublicPage does, then requests only the
        /// product page type.
        /// </summary>
        private void PublicProductPage()
        {

            string pathstr = Request.Url.ToString();
            string pattern = @"http://(?<domain>[^\/]*)";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m = reg.Match(pathstr);

            pathstr = "http://" + m.Groups["domain"].Value + "/";

            string tplName = DatabaseProvider.GetInstance().GetSelectedTemplate() + "/";
            string configPath = this.Server.MapPath("../BrineRio.Config");
            XmlDocument reader = new XmlDocument();
            reader.Load(configPath);
            string virPath = reader.SelectSingleNode("BaseConfigInfo/VirtualPath").InnerText.Replace("/", "") + "/";
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Product.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);



        }

        /// <summary>
        /// Category selections request both List.aspx and Category.aspx, because the queue builders
        /// add both page types for each category.
        /// </summary>
        private void PublicCategoryPage()
        {

            string pathstr = Request.Url.ToString();
            string pattern = @"http://(?<domain>[^\/]*)";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m = reg.Match(pathstr);

            pathstr = "http://" + m.Groups["domain"].Value + "/";

            string tplName = DatabaseProvider.GetInstance().GetSelectedTemplate() + "/";
            string configPath = this.Server.MapPath("../BrineRio.Config");
            XmlDocument reader = new XmlDocument();
            reader.Load(configPath);
            string virPath = reader.SelectSingleNode("BaseConfigInfo/VirtualPath").InnerText.Replace("/", "") + "/";

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "List.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);

            webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Category.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);



        }

        /// <summary>
        /// Requests only Article.aspx, which covers every article action the queue builders
        /// support.
        /// </summary>
        private void PublicArticlePage()
        {

            string pathstr = Request.Url.ToString();
            string pattern = @"http://(?<domain>[^\/]*)";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m = reg.Match(pathstr);

            pathstr = "http://" + m.Groups["domain"].Value + "/";

            string tplName = DatabaseProvider.GetInstance().GetSelectedTemplate() + "/";
            string configPath = this.Server.MapPath("../BrineRio.Config");
            XmlDocument reader = new XmlDocument();
            reader.Load(configPath);
            string virPath = reader.SelectSingleNode("BaseConfigInfo/VirtualPath").InnerText.Replace("/", "") + "/";

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "Article.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);

        }

        /// <summary>
        /// Requests only ArticleList.aspx, matching the ArticleList entries queued for article
        /// categories.
        /// </summary>
        private void PublicArticleCategoryPage()
        {
            string pathstr = Request.Url.ToString();
            string pattern = @"http://(?<domain>[^\/]*)";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m = reg.Match(pathstr);

            pathstr = "http://" + m.Groups["domain"].Value + "/";
            string tplName = DatabaseProvider.GetInstance().GetSelectedTemplate() + "/";
            string configPath = this.Server.MapPath("../BrineRio.Config");
            XmlDocument reader = new XmlDocument();
            reader.Load(configPath);
            string virPath = reader.SelectSingleNode("BaseConfigInfo/VirtualPath").InnerText.Replace("/", "") + "/";

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + "ArticleList.aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);

        }

        /// <summary>
        /// The pages argument is the page's base name; for example, "HelpList" sends the request to
        /// HelpList.aspx with adminact=module under the virtual path.
        /// </summary>
        private void PublicCommonPage(string pages)
        {
            string pathstr = Request.Url.ToString();
            string pattern = @"http://(?<domain>[^\/]*)";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m = reg.Match(pathstr);

            pathstr = "http://" + m.Groups["domain"].Value + "/";

            string tplName = DatabaseProvider.GetInstance().GetSelectedTemplate() + "/";
            string configPath = this.Server.MapPath("../BrineRio.Config");
            XmlDocument reader = new XmlDocument();
            reader.Load(configPath);
            string virPath = reader.SelectSingleNode("BaseConfigInfo/VirtualPath").InnerText.Replace("/", "") + "/";

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(pathstr + virPath + pages + ".aspx?adminact=module");
            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), webRequest);

        }


        /// <summary>
        /// Sets the notice label from the action copied into the hidden field; an unknown or empty
        /// action leaves the label unchanged.
        /// </summary>
        public void InitTitle()
        {
            string act = Action.Value == null ? "" : Action.Value.ToLower();
            switch (act)
            {
                case "index":
                    lblPublicNotice.Text = "发布首页";
                    break;
                case "productall":
                    lblPublicNotice.Text = "发布全部商品";
                    break;
                case "topproduct":
                    // Label.Text is rendered without HTML encoding, so the query-string values
                    // placed in the text are encoded first.
                    lblPublicNotice.Text = "发布最新" + HttpUtility.HtmlEncode(TopCount.Value) + "个商品";
                    break;
                case "idproduct":
                    lblPublicNotice.Text = "发布商品，ID从" + HttpUtility.HtmlEncode(StartID.Value) + "至" + HttpUtility.HtmlEncode(EndID.Value);
                    break;
                case "listproduct":
                    // These actions show a fixed text and include none of the selected category
                    // IDs.
                    lblPublicNotice.Text = "按分类发布商品";
                    break;
                case "dateproduct":
                    lblPublicNotice.Text = "按日期发布商品。日期范围:" + HttpUtility.HtmlEncode(StartDate.Value) + "-" + HttpUtility.HtmlEncode(EndDate.Value);
                    break;
                case "categoryall":
                    lblPublicNotice.Text = "发布全部分类";
                    break;
                case "listcategory":
                    lblPublicNotice.Text = "发布指定分类";
                    break;

                case "articleall":
                    lblPublicNotice.Text = "发布全部文章";
                    break;

                case "toparticle":
                    lblPublicNotice.Text = "发布最新" + HttpUtility.HtmlEncode(TopCount.Value) + "个文章";
                    break;
                case "idarticle":
                    lblPublicNotice.Text = "发布文章，ID从" + HttpUtility.HtmlEncode(StartID.Value) + "至" + HttpUtility.HtmlEncode(EndID.Value);
                    break;
                case "listarticle":
                    lblPublicNotice.Text = "按分类发布文章";
                    break;
                case "datearticle":
                    lblPublicNotice.Text = "按日期发布文章。日期范围:" + HttpUtility.HtmlEncode(StartDate.Value) + "-" + HttpUtility.HtmlEncode(EndDate.Value);
                    break;
                case "articlecategoryall":
                    lblPublicNotice.Text = "发布全部文章分类";
                    break;
                case "listarticlecategory":
                    lblPublicNotice.Text = "发布指定文章分类";
                    break;
                case "brandall":
                    lblPublicNotice.Text = "发布全部品牌";
                    break;
                case "helpcategoryall":
                    lblPublicNotice.Text = "发布所有帮助类别";
                    break;
                case "helpall":
                    lblPublicNotice.Text = "发布所有帮助";
                    break;
                case "actall":
                    lblPublicNotice.Text = "发布所有活动";
                    break;
                case "groupbuyall":
                    lblPublicNotice.Text = "发布所有团购";
                    break;
                case "snatchall":
                    lblPublicNotice.Text = "发布所有夺宝骑兵";
                    break;
                case "noticeall":
                    lblPublicNotice.Text = "发布所有公告";
                    break;
                case "infoall":
                    lblPublicNotice.Text = "发布所有信息";
                    break;
                case "guideall":
                    lblPublicNotice.Text = "发布所有导购";
                    break;
                default:
                    break;
            }
        }
    }
}
