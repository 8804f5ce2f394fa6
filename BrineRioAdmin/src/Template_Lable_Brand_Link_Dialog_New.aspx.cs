/*
 * Shows the admin dialog for creating or editing a brand label tag. Page_Load checks the login and
 * reads the tag text from the "t" query value. On the first request only, it also binds the
 * repeater with the style names found in the active template's Style/BS folder. BindShow then runs
 * on every request: with tag text it pulls each setting out by key through GetProperty into the
 * public string fields and picks a tab script, and without it only the title and button texts are
 * set.
 */
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Data;
using BrineRio.Entity;
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;

namespace BrineRio.Admin
{
	/// <summary>
    /// Template_Lable_Brand_Link_Dialog_New 的摘要说明。
    /// </summary>
    public class Template_Lable_Brand_Link_Dialog_New : BrineRio.Web.UI.AdminPage
	{
        /// <summary>
        /// Set only inside BindData, so it stays empty on postbacks.
        /// </summary>
        string path = string.Empty;   //记录当前所使用的模板
        /// <summary>
        /// Holds the raw tag text from the query string, or "" when the value is absent; BindShow
        /// branches on it.
        /// </summary>
        string txt = string.Empty;  //用于存储要修改的内容
        public string Count = string.Empty; //标签的数目
        public string OutStyle = string.Empty;  //输出方式
        public string LabelCss = string.Empty;  //标签的CSS名字
        public string StyleName = string.Empty; //标签的样式名称
        public string ImgLength = string.Empty; //图片的大小
        public string OrderField = string.Empty;    //排序字段
        public string OrderDirection = string.Empty; //排序方式
        public string JsViewType = string.Empty;     //滚动方式
        public string WaitNum = string.Empty;        //滚动停顿时间
        public string HeightNum = string.Empty;      //滚动高度
        public string TitleLength = string.Empty;    //标题的长度
        public string CategoryType = string.Empty;   //分类方式
        public string CategoryIndex = string.Empty;  //当前分类序列
        public string TypeIndex = string.Empty;
        public string ProductDate = string.Empty;    //多少天
        public string StartNum = string.Empty;       //开始序号，排行专用
        public string TableWidth = string.Empty;     //表格的宽度
        public string TableWidthType = string.Empty; //表格的宽度类型
        public string TableCount = string.Empty;     //表格排列列数
        public string ShortContentLength = string.Empty;
        public string DateFormat = string.Empty;
        public string WidthNum = string.Empty;
        public string Marquee = string.Empty;
        public string MarqueeSpeed = string.Empty;
        public string MarqueeHeight = string.Empty;
        public string IsNewWindow = string.Empty;
        public string PageCount = string.Empty;
        public string PageSyle = string.Empty;    //分页的样式
        public string ButtonValue = string.Empty; //按钮显示的内容
        public string TitleName = string.Empty;   //Title内容
        public string LabelType=string.Empty;
		/// <summary>
		/// Bound in BindData with one item per style file, named by the file name without ".html".
		/// </summary>
		protected System.Web.UI.WebControls.Repeater MallsTyleOptions;
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			IsLogin();
			// An empty "t" selects create mode. In that mode the tag fields stay empty, because
			// this page sets no defaults.
			txt = Request.QueryString["t"] == null ? "" : Request.QueryString["t"];
			// The style list is read from disk only on the first request.
			if(!IsPostBack)
			{
				BindData();
			}
			// Page fields are new on each request, so they are filled again here on postbacks as
			// well.
			BindShow();
		}

		private void BindShow()
		{
			if(txt!="")
            {
                TitleName = "品牌常规标签编辑修改";
                ButtonValue = "确定修改此标签";
                // Each field below gets "" when its key is missing from the tag, so a partial tag
                // fills only the fields it holds.
                Count = GetProperty("Loop", txt);
                OutStyle = GetProperty("输出格式", txt);
                LabelCss = GetProperty("标签样式", txt);
                StyleName = GetProperty("引用样式", txt);
                ImgLength = GetProperty("缩略图宽高", txt);
                OrderField = GetProperty("排列字段", txt);
                OrderDirection = GetProperty("排列方式", txt);
                JsViewType = GetProperty("展示效果", txt);
                WaitNum = GetProperty("滚动间隔", txt);
                HeightNum = GetProperty("滚动高度", txt);
                TitleLength = GetProperty("标题数", txt);
                // The name must be followed directly by "$", so "分类" does not pick up the value of
                // a "分类序列$" entry.
                CategoryType = GetProperty("分类", txt);
                CategoryIndex = GetProperty("分类序列", txt);
                // Brand tags use "品牌类型" and "品牌开始序号", where the product dialogs use their
                // product-specific keys.
                TypeIndex = GetProperty("品牌类型", txt);
                ProductDate = GetProperty("多少天", txt);
                StartNum = GetProperty("品牌开始序号", txt);
                TableWidth = GetProperty("标签宽度", txt);
                TableCount = GetProperty("排列列数", txt);
                ShortContentLength = GetProperty("简介长度", txt);
                DateFormat = GetProperty("日期格式", txt);
                WidthNum = GetProperty("滚动宽度", txt);
                Marquee = GetProperty("滚动方向", txt);
                MarqueeSpeed = GetProperty("滚动速度", txt);
                // Reads the same "滚动高度" key as HeightNum, so both fields always hold the same
                // value.
                MarqueeHeight = GetProperty("滚动高度", txt);
                IsNewWindow = GetProperty("打开窗口", txt);
                PageSyle = GetProperty("分页样式", txt);
                // Tags containing "readbrand" open tab 2. All other tags open tab 1.
                if (txt.ToLower().IndexOf("readbrand") != -1)
                {
                    LabelType = "showtab(2);";
                }
                else
                {
                    LabelType = "showtab(1);";
                }
			}else
            {
                // LabelType stays empty here, so no tab script is chosen for a new tag.
                ButtonValue = "确定创建此标签";
                TitleName = "品牌常规标签编辑创建";
			}
		}
        /// <summary>
        /// Lists the style files in Style/BS of the active template. A missing folder binds an
        /// empty table.
        /// </summary>
        private void BindData()
        {
            // The selected template name becomes a folder under ../template, which Server.MapPath
            // resolves relative to this page.
            path = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate();
            System.IO.DirectoryInfo dirinfo = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Style/BS"));
            DataTable dt = new DataTable("TplTable");
            if (dirinfo.Exists)
            {
                // Lists files and subfolders; the type check below keeps only files.
                System.IO.FileSystemInfo[] fss = dirinfo.GetFileSystemInfos();
                dt.Columns.Add("Name", typeof(string));
                for (int i = 0; i < fss.Length; i++)
                {
                    if (fss[i] is System.IO.FileInfo)
                    {

                        DataRow dr = dt.NewRow();
                        // string.Replace removes every ".html" in the name and is case-sensitive,
                        // so "list.html" becomes "list" while "List.HTML" keeps its name.
                        dr["Name"] = fss[i].Name.Replace(".html", "");
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            // No sort is applied, so the items follow the order the file system returned.
            DataView myDataView = dt.DefaultView;
            this.MallsTyleOptions.DataSource = myDataView;
            this.MallsTyleOptions.DataBind();
        }
        /// <summary>
        /// Returns the value between "Name$" and the next "┆" or "}", or "" when the key is
        /// missing. The first match wins, and the name is read as a regex pattern.
        /// </summary>
        private string GetProperty(string PropertyName, string content) 
        {
            // Captures everything after "Name$" up to the first "┆" or "}", which may be nothing:
            // "Loop$10┆" gives "10" and "Loop$┆" gives "". IgnoreCase also lets "loop$5" match.
            Regex r = new Regex(PropertyName + "\\$([^┆\\}]*)", RegexOptions.IgnoreCase);
            Match m = r.Match(content);
            if (m.Groups.Count == 1)
                return "";
            else
                return m.Groups[1].ToString();
        }
		/// <summary>
		/// Typed access to the profile of the current request through its HttpContext.
		/// </summary>
		protected System.Web.Profile.DefaultProfile Profile
		{
			get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
		}
		protected System.Web.HttpApplication ApplicationInstance
		{
			get { return this.Context.ApplicationInstance; }
		}
	}
}
