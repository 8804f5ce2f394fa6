/*
 * Builds the dialog for creating or editing a mall product-list template label. On each request
 * the raw label text from the "t" query value is parsed by GetProperty into the public string
 * fields. When that text is empty, the fields get creation defaults instead. BindLabelType picks
 * which tab script to run from keywords in the same text. On the first load only, BindData lists
 * style file names from three folders of the selected template into three repeaters.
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
	/// Template_Lable_Malls_Link_Dialog 的摘要说明。
	/// </summary>
	public class Template_Lable_Malls_Link_Dialog : BrineRio.Web.UI.AdminPage
	{
		/// <summary>
		/// Selected template folder name, set by BindData before it builds the three style folder
		/// paths.
		/// </summary>
		string path = string.Empty;
        /// <summary>
        /// Raw label text from the "t" query value, or empty when creating a new label; BindShow
        /// and BindLabelType both read it.
        /// </summary>
        string txt = string.Empty;
        public string Count = string.Empty;
        public string OutStyle = string.Empty;
        public string LabelCss = string.Empty;
        public string StyleName = string.Empty;
        public string ImgLength = string.Empty;
        public string OrderField = string.Empty;
        public string OrderDirection = string.Empty;
        public string JsViewType = string.Empty;
        public string WaitNum = string.Empty;
        public string HeightNum = string.Empty;
        public string TitleLength = string.Empty;
        public string CategoryType = string.Empty;
        public string CategoryIndex = string.Empty;
        public string TypeIndex = string.Empty;
        public string ProductDate = string.Empty;
        public string StartNum = string.Empty;
        public string TableWidth = string.Empty;
        public string TableWidthType = string.Empty;
        public string TableCount = string.Empty;
        public string ShortContentLength = string.Empty;
        public string DateFormat = string.Empty;
        public string WidthNum = string.Empty;
        public string Marquee = string.Empty;
        public string MarqueeSpeed = string.Empty;
        public string MarqueeHeight = string.Empty;
        public string IsNewWindow = string.Empty;
        public string PageCount = string.Empty;
        public string PageSyle = string.Empty;
        public string ButtonValue = string.Empty;
        public string TitleName = string.Empty;
        /// <summary>
        /// Script call such as "showtab(4);" chosen by BindLabelType; it stays empty when creating
        /// or when no keyword matches.
        /// </summary>
        public string LabelType=string.Empty;
		protected System.Web.UI.WebControls.Repeater MallsTyleOptions;
        protected System.Web.UI.WebControls.Repeater MallsActOptions;
        protected System.Web.UI.WebControls.Repeater MallsArticleOptions;
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		/// <summary>
		/// Typed accessors over the current request's profile and application object.
		/// </summary>
		protected System.Web.Profile.DefaultProfile Profile
		{
			get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
		}
		protected System.Web.HttpApplication ApplicationInstance
		{
			get { return this.Context.ApplicationInstance; }
		}
		protected void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			IsLogin();
			// A missing "t" becomes an empty string, so the later comparisons with "" choose
			// creation mode.
			txt = Request.QueryString["t"] == null ? "" : Request.QueryString["t"];
			// The folder listing runs only on the first request, but BindShow runs on every
			// request because each request gets a new page instance whose fields start empty.
			if(!IsPostBack)
			{
				BindData();
			}
			BindShow();
		}

		private void BindShow()
		{
			if(txt!="")
            {
                // Each value is read by property name from the label text; for example "Loop$10┆"
                // gives Count "10", and a name that is absent gives "".
                Count = GetProperty("Loop", txt);
                OutStyle = GetProperty("输出格式", txt);
                LabelCss = GetProperty("标签样式", txt);
                StyleName = GetProperty("引用样式", txt);
                ImgLength = GetProperty("缩略图宽高", txt);
                OrderField = GetProperty("排列字段", txt);
                OrderDirection = GetProperty("排列方式", txt);
                JsViewType = GetProperty("展示效果", txt);
                WaitNum = GetProperty("滚动间隔", txt);
                // HeightNum and MarqueeHeight further down both read the same "滚动高度" key, so they
                // always hold the same value.
                HeightNum = GetProperty("滚动高度", txt);
                TitleLength = GetProperty("标题数", txt);
                CategoryType = GetProperty("分类", txt);
                CategoryIndex = GetProperty("分类序列", txt);
                TypeIndex = GetProperty("商品类型", txt);
                ProductDate = GetProperty("多少天", txt);
                StartNum = GetProperty("商品开始序号", txt);
                TableWidth = GetProperty("标签宽度", txt);
                TableCount = GetProperty("商品排列数", txt);
                // When the label has no "商品排列数" value, the column count falls back to the "排列列数"
                // key.
                if (TableCount == "")
                {
                    TableCount = GetProperty("排列列数", txt);
                }
                ShortContentLength = GetProperty("简介长度", txt);
                DateFormat = GetProperty("日期格式", txt);
                WidthNum = GetProperty("滚动宽度", txt);
                Marquee = GetProperty("滚动方向", txt);
                MarqueeSpeed = GetProperty("滚动速度", txt);
                MarqueeHeight = GetProperty("滚动高度", txt);
                IsNewWindow = GetProperty("打开窗口", txt);
                PageSyle = GetProperty("分页样式", txt);
                // Button and heading text switch to edit wording whenever label text was supplied.
                ButtonValue = "确定修改此标签";
                TitleName = "商品列表标签编辑修改";
                BindLabelType(txt, ref LabelType);
			}else
			{
				// Defaults for a new label: ten items, table output, 90*90 thumbnails,
				// 30-character titles, two columns, 100% width and IsNewWindow "1".
				Count="10";
				OutStyle="out_Table";
				LabelCss="classname";
				ImgLength="90*90";
				JsViewType="";
				TitleLength="30";
				TableWidth="100%";
				TypeIndex="1";
				TableCount="2";
				IsNewWindow="1";
                ButtonValue = "确定创建此标签";
                TitleName = "商品列表标签创建";
			}
		}
        /// <summary>
        /// Lowers the text first, so keywords match in any case, and stops at the first hit; longer
        /// keywords that contain shorter ones are tested first, so "mallproperty" comes before
        /// "mallpro" and "mallviewnext" before "mallview". Text with no keyword leaves LabelType
        /// unchanged.
        /// </summary>
        private void BindLabelType(string txt, ref string LabelType)
        {
            if (txt.ToLower().IndexOf("readmalls") != -1)
            {
                LabelType = "showtab(1);";
            }
            else if (txt.ToLower().IndexOf("mallself") != -1)
            {
                LabelType = "showtab(2);";
            }
            else if (txt.ToLower().IndexOf("mallact") != -1)
            {
                LabelType = "showtab(3);";
            }
            else if (txt.ToLower().IndexOf("mallproperty") != -1)
            {
                LabelType = "showtab(6);";
            }
            else if (txt.ToLower().IndexOf("mallpro") != -1)
            {
                LabelType = "showtab(4);";
            }
            else if (txt.ToLower().IndexOf("mallarticle") != -1)
            {
                LabelType = "showtab(5);";
            }
            else if (txt.ToLower().IndexOf("mallfit") != -1)
            {
                LabelType = "showtab(7);";
            }
            else if (txt.ToLower().IndexOf("mallreview") != -1)
            {
                LabelType = "showtab(8);";
            }
            else if (txt.ToLower().IndexOf("mallviewnext") != -1)
            {
                LabelType = "showtab(10);";
            }
            else if (txt.ToLower().IndexOf("mallcollect") != -1)
            {
                LabelType = "showtab(11);";
            }
            else if (txt.ToLower().IndexOf("mallview") != -1)
            {
                LabelType = "showtab(12);";
            }
            else if (txt.ToLower().IndexOf("mallimg") != -1)
            {
                LabelType = "showtab(13);";
            }
        }
		private void BindData()
		{
            // The three folders listed below all sit under the template returned by the database
            // provider.
            path = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate();
            // Each file in Style/MS becomes one row whose Name is the file name with ".html"
            // removed, e.g. "list.html" gives "list"; subfolders are skipped. If the folder is
            // missing, the table has no columns or rows but is still bound, so the repeater
            // renders nothing.
            System.IO.DirectoryInfo dirinfo = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Style/MS"));
            DataTable dt= new DataTable("TplTable");
            if (dirinfo.Exists)
            {
                System.IO.FileSystemInfo[] fss = dirinfo.GetFileSystemInfos();
                dt.Columns.Add("Name", typeof(string));
                for (int i = 0; i < fss.Length; i++)
                {
                    if (fss[i] is System.IO.FileInfo)
                    {

                        DataRow dr = dt.NewRow();
                        dr["Name"] = fss[i].Name.Replace(".html", "");
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    } 
                }
            }
            DataView myDataView = dt.DefaultView;
            this.MallsTyleOptions.DataSource = myDataView;
            this.MallsTyleOptions.DataBind();

            // Same listing for Style/HS, bound to MallsActOptions.
            dirinfo = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Style/HS"));
            dt = new DataTable("TplTable");
            if (dirinfo.Exists)
            {
                System.IO.FileSystemInfo[] fss = dirinfo.GetFileSystemInfos();
                dt.Columns.Add("Name", typeof(string));
                for (int i = 0; i < fss.Length; i++)
                {
                    if (fss[i] is System.IO.FileInfo)
                    {
                        DataRow dr = dt.NewRow();
                        dr["Name"] = fss[i].Name.Replace(".html", "");
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            myDataView = dt.DefaultView;
            this.MallsActOptions.DataSource = myDataView;
            this.MallsActOptions.DataBind();

            // Same listing for Style/AS, bound to MallsArticleOptions.
            dirinfo = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Style/AS"));
            dt = new DataTable("TplTable");
            if (dirinfo.Exists)
            {
                System.IO.FileSystemInfo[] fss = dirinfo.GetFileSystemInfos();
                dt.Columns.Add("Name", typeof(string));
                for (int i = 0; i < fss.Length; i++)
                {
                    if (fss[i] is System.IO.FileInfo)
                    {
                        DataRow dr = dt.NewRow();
                        dr["Name"] = fss[i].Name.Replace(".html", "");
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            myDataView = dt.DefaultView;
            this.MallsArticleOptions.DataSource = myDataView;
            this.MallsArticleOptions.DataBind();
		}
        /// <summary>
        /// Captures everything after "Name$" up to the next "┆" or "}" or the end of the text,
        /// matching the name case-insensitively; if the name is not found, group 1 holds nothing
        /// and the method returns an empty string.
        /// </summary>
        private string GetProperty(string PropertyName, string content) 
        {
            Regex r = new Regex(PropertyName + "\\$([^┆\\}]*)", RegexOptions.IgnoreCase);
            Match m = r.Match(content);
            if (m.Groups.Count == 1)
                return "";
            else
                return m.Groups[1].ToString();
        }
    }
}
