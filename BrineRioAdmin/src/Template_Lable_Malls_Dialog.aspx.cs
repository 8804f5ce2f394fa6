/*
 * Shows the admin dialog for creating or editing a product list tag. Page_Load checks the login
 * and reads the tag text from the "t" query value. On the first request, BindData fills a repeater
 * with style names from the active template's Style/MS folder and a dropdown with every category,
 * indented by level. BindShow then fills the public string fields, either from the tag text key by
 * key through GetProperty or from fixed defaults for a new tag, and picks which field set the
 * client script shows.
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
    /// Template_Lable_Malls_Dialog 的摘要说明。
	/// </summary>
    public class Template_Lable_Malls_Dialog : BrineRio.Web.UI.AdminPage
	{
        /// <summary>
        /// Set only in BindData, which runs on the first request only, so it is empty on postbacks.
        /// </summary>
        string path = string.Empty; //记录当前所使用的模板
        /// <summary>
        /// Raw tag text from the query string; "" selects create mode in BindShow.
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
        public string PageCount = string.Empty;     //分页大小
        public string PageSyle = string.Empty;    //分页的样式
        public string ButtonValue = string.Empty; //按钮显示的内容
        public string TitleName = string.Empty;   //Title内容
        public string LabelType=string.Empty;
        /// <summary>
        /// Filled in BindData with category names as text and ids as values, each name prefixed by
        /// level markers.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList category;
        protected System.Web.UI.WebControls.Repeater MallsTyleOptions;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected System.Web.Profile.DefaultProfile Profile
        {
            // Casts the current request's profile to DefaultProfile.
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
            // An empty "t" selects create mode with default values. Anything else is parsed as an
            // existing tag.
            txt = Request.QueryString["t"] == null ? "" : Request.QueryString["t"];
            if (!IsPostBack)
            {
                BindData();
            }
            // Runs on postbacks too, so the markup fields never come out empty between requests.
            BindShow();
        }

        private void BindShow()
        {
            if (txt != "")
            {
                // Every missing key yields "", and no default below applies in edit mode, so a tag
                // lacking "Loop" leaves Count empty rather than "10".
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
                // The key needs "$" right after it, so "分类" does not take the value stored under
                // "分类序列$".
                CategoryType = GetProperty("分类", txt);
                CategoryIndex = GetProperty("分类序列", txt);
                TypeIndex = GetProperty("商品类型", txt);
                ProductDate = GetProperty("多少天", txt);
                StartNum = GetProperty("商品开始序号", txt);
                TableWidth = GetProperty("标签宽度", txt);
                // Only the "商品排列数" key is read for the column count; a tag that stores it under
                // another key leaves TableCount empty.
                TableCount = GetProperty("商品排列数", txt);
                ShortContentLength = GetProperty("简介长度", txt);
                DateFormat = GetProperty("日期格式", txt);
                WidthNum = GetProperty("滚动宽度", txt);
                Marquee = GetProperty("滚动方向", txt);
                MarqueeSpeed = GetProperty("滚动速度", txt);
                // Same "滚动高度" key as HeightNum, so both fields always carry the same value.
                MarqueeHeight = GetProperty("滚动高度", txt);
                IsNewWindow = GetProperty("打开窗口", txt);
                PageSyle = GetProperty("分页样式", txt);
                ButtonValue = "确定修改此标签";
                TitleName = "商品列表标签编辑修改";
                // Tags containing "classmall" show the second set of fields. All other tags show
                // the first.
                if (txt.ToLower().IndexOf("classmall") != -1)
                {
                    LabelType = "showHiddenField(2);";
                }
                else
                {
                    LabelType = "showHiddenField(1);";
                }
            }
            else
            {
                // Defaults for a new tag: 10 items as a table, 90*90 thumbnails, 30 title
                // characters, 100% width, type 1, 2 columns, open window flag 1. StyleName, the
                // order fields and LabelType stay empty.
                Count = "10";
                OutStyle = "out_Table";
                LabelCss = "classname";
                ImgLength = "90*90";
                // Assigns the same empty value the field starts with.
                JsViewType = "";
                TitleLength = "30";
                TableWidth = "100%";
                TypeIndex = "1";
                TableCount = "2";
                IsNewWindow = "1";
                ButtonValue = "确定创建此标签";
                TitleName = "商品列表标签创建";
            }
        }
        /// <summary>
        /// Lists the MS style files of the active template and the category dropdown.
        /// </summary>
        private void BindData()
        {
            // The template name comes from the database each time BindData runs and is used as a
            // folder name under ../template.
            path = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate();
            System.IO.DirectoryInfo dirinfo = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Style/MS"));
            DataTable dt = new DataTable("TplTable");
            if (dirinfo.Exists)
            {
                // Subfolders are listed too but skipped by the FileInfo check.
                System.IO.FileSystemInfo[] fss = dirinfo.GetFileSystemInfos();
                dt.Columns.Add("Name", typeof(string));
                for (int i = 0; i < fss.Length; i++)
                {
                    if (fss[i] is System.IO.FileInfo)
                    {
                        DataRow dr = dt.NewRow();
                        // Replace drops every ".html" and is case-sensitive: "hot.html" is listed
                        // as "hot", and "Hot.HTML" is listed unchanged.
                        dr["Name"] = fss[i].Name.Replace(".html", "");
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            DataView myDataView = dt.DefaultView;
            this.MallsTyleOptions.DataSource = myDataView;
            // dt is reassigned below to a new table, and the repeater keeps the items bound here.
            this.MallsTyleOptions.DataBind();

            // The table must have "name", "id" and "level" columns, which the binding and the
            // indentation loop below read.
            dt = DatabaseProvider.GetInstance().GetCategoryAll();
            // The category items are bound by position in the same order as dt, so the level of
            // row i applies to item i. Reordering dt after DataBind would break the indentation.
            dt = BrineRio.Common.utils.OrderData(dt, false, false);
            this.category.DataSource = dt;
            this.category.DataTextField = "name";
            this.category.DataValueField = "id";
            this.category.DataBind();
            // Indents by level: one "┉" for each level above 1, then "┝" for any level above 0.
            // For example, level 3 becomes "┉┉┝name", and level 0 stays unmarked. The "level"
            // column must hold an integer, or int.Parse throws.
            for (int i = 0; i < category.Items.Count; i++)
            {
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 1)
                {
                    // j runs from 1 to level minus 1 and prepends one "┉" per step, so level 3
                    // gets two markers.
                    for (int j = 1; j < int.Parse(dt.Rows[i]["level"].ToString()); j++)
                    {
                        category.Items[i].Text = "┉" + category.Items[i].Text;
                    }
                }
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 0)
                {
                    // Added after the "┉" run, so "┝" sits at the far left; level 1 gets only
                    // "┝name".
                    category.Items[i].Text = "┝" + category.Items[i].Text;
                }
            }
        }
        private string GetProperty(string PropertyName, string content)
        {
            // Looks for the name followed by a literal "$" and captures up to the first "┆" or
            // "}": "Loop$10}" gives "10", and "Loop$┆" gives "". Case is ignored, and the first
            // match in the text is used.
            Regex r = new Regex(PropertyName + "\\$([^┆\\}]*)", RegexOptions.IgnoreCase);
            Match m = r.Match(content);
            // Either branch gives "" when the key does not occur in content.
            if (m.Groups.Count == 1)
                return "";
            else
                return m.Groups[1].ToString();
        }

    }
}
