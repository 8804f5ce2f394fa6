/*
 * Sets up an admin dialog for creating or editing an article-category link label. Page_Load runs
 * the login check and reads any existing label text from the "t" query value. On the first request
 * it fills two option lists from the selected template's Style/AS files. On every request it fills
 * the public setting fields: with a label text, GetProperty pulls each field out of "Name$value"
 * segments ended by ┆ or }; without one, fixed defaults and create wording are used. The fields
 * are plain instance state, so they hold values only for the current request.
 */
#region

using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Resources;

#endregion

namespace BrineRio.Admin
{
    public partial class Template_Lable_ArticleCategory_Link_Dialog : Page
    {
        /// <summary>
        /// Name of the selected template folder, set only in BindData and used to build the style
        /// directory path.
        /// </summary>
        private string path = string.Empty;

        /// <summary>
        /// Raw label text from the "t" query value, or empty when absent; an empty value puts the
        /// page in create mode.
        /// </summary>
        private string txt = string.Empty;

        /// <summary>
        ///     循环显示的数量
        /// </summary>
        public string Count = string.Empty;

        /// <summary>
        ///     输出格式：字符列表样式、列表样式、图片样式等
        /// </summary>
        public string OutStyle = string.Empty;

        /// <summary>
        ///     标签的类样式的定义
        /// </summary>
        public string LabelCss = string.Empty;

        /// <summary>
        ///     标签引用样式的名称
        /// </summary>
        public string StyleName = string.Empty;

        /// <summary>
        ///     宽高的表示如：85*85
        /// </summary>
        public string ImgLength = string.Empty;

        /// <summary>
        ///     排序的字段
        /// </summary>
        public string OrderField = string.Empty;

        /// <summary>
        ///     排序的方式
        /// </summary>
        public string OrderDirection = string.Empty;

        /// <summary>
        ///     展示的js效果
        /// </summary>
        public string JsViewType = string.Empty;

        /// <summary>
        ///     滚动的时间间隔
        /// </summary>
        public string WaitNum = string.Empty;

        /// <summary>
        ///     滚动的高度间隔
        /// </summary>
        public string HeightNum = string.Empty;

        /// <summary>
        ///     标题的长度
        /// </summary>
        public string TitleLength = string.Empty;

        /// <summary>
        ///     分类列表
        /// </summary>
        public string CategoryType = string.Empty;

        /// <summary>
        ///     分类序列
        /// </summary>
        public string CategoryIndex = string.Empty;

        /// <summary>
        ///     类型
        /// </summary>
        public string TypeIndex = string.Empty;

        /// <summary>
        ///     产品时间
        /// </summary>
        public string ProductDate = string.Empty;

        /// <summary>
        ///     起始序号
        /// </summary>
        public string StartNum = string.Empty;

        /// <summary>
        ///     标签宽度
        /// </summary>
        public string TableWidth = string.Empty;

        /// <summary>
        ///     标签宽度的单位
        /// </summary>
        public string TableWidthType = string.Empty;

        /// <summary>
        ///     标签列数
        /// </summary>
        public string TableCount = string.Empty;

        /// <summary>
        ///     文章的简介
        /// </summary>
        public string ShortContentLength = string.Empty;

        /// <summary>
        ///     日期格式
        /// </summary>
        public string DateFormat = string.Empty;

        /// <summary>
        ///     滚动的宽度
        /// </summary>
        public string WidthNum = string.Empty;

        /// <summary>
        ///     滚动的方向
        /// </summary>
        public string Marquee = string.Empty;

        /// <summary>
        ///     滚动的速度
        /// </summary>
        public string MarqueeSpeed = string.Empty;

        /// <summary>
        ///     滚动的高度
        /// </summary>
        public string MarqueeHeight = string.Empty;

        /// <summary>
        ///     判断是否新窗口链接
        /// </summary>
        public string IsNewWindow = string.Empty;

        /// <summary>
        ///     分页的数量
        /// </summary>
        public string PageCount = string.Empty;

        /// <summary>
        ///     分页的样式：向前向后的都可以
        /// </summary>
        public string PageSyle = string.Empty;

        /// <summary>
        /// Caption for the confirm button: edit wording when a label text is given, create wording
        /// otherwise.
        /// </summary>
        public string ButtonValue = string.Empty;

        /// <summary>
        /// Dialog heading, chosen by the same create/edit split as ButtonValue.
        /// </summary>
        public string TitleName = string.Empty;

        /// <summary>
        ///     标签类型
        /// </summary>
        public string LabelType = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The login check runs before any query value or template file is read.
            new BrineRio.Web.UI.AdminPage().IsLogin();
            // A missing "t" becomes an empty string, so later comparisons and GetProperty never
            // see null.
            txt = Request.QueryString["t"] == null ? "" : Request.QueryString["t"];
            if (!IsPostBack)
            {
                // The option lists are bound only on the first request; on postbacks the bound
                // controls keep their items through view state instead of rereading the directory.
                BindData();
            }
            // Runs on postbacks too, because the page object is rebuilt each request and its
            // fields start empty again.
            BindShow();
        }

        private void BindShow()
        {
            if (txt != "")
            {
                // Each read is independent, and a key absent from the label text leaves its field
                // empty. For example, with "{...Loop$10┆输出格式$out_Table}", "Loop" yields "10" and
                // "输出格式" yields "out_Table".
                Count = this.GetProperty("Loop", txt);
                OutStyle = this.GetProperty("输出格式", txt);
                LabelCss = this.GetProperty("标签样式", txt);
                StyleName = this.GetProperty("引用样式", txt);
                ImgLength = this.GetProperty("缩略图宽高", txt);
                OrderField = this.GetProperty("排列字段", txt);
                OrderDirection = this.GetProperty("排列方式", txt);
                JsViewType = this.GetProperty("展示效果", txt);
                WaitNum = this.GetProperty("滚动间隔", txt);
                HeightNum = this.GetProperty("滚动高度", txt);
                TitleLength = this.GetProperty("标题数", txt);
                CategoryType = this.GetProperty("分类", txt);
                CategoryIndex = this.GetProperty("分类序列", txt);
                TypeIndex = this.GetProperty("分类类型", txt);
                ProductDate = this.GetProperty("多少天", txt);
                StartNum = this.GetProperty("开始序号", txt);
                TableWidth = this.GetProperty("标签宽度", txt);
                TableCount = this.GetProperty("排列数", txt);
                ShortContentLength = this.GetProperty("简介长度", txt);
                DateFormat = this.GetProperty("日期格式", txt);
                WidthNum = this.GetProperty("滚动宽度", txt);
                Marquee = this.GetProperty("滚动方向", txt);
                MarqueeSpeed = this.GetProperty("滚动速度", txt);
                // Reads the same key as HeightNum, so MarqueeHeight and HeightNum get the same
                // value.
                MarqueeHeight = this.GetProperty("滚动高度", txt);
                IsNewWindow = this.GetProperty("打开窗口", txt);
                PageSyle = this.GetProperty("分页样式", txt);
                ButtonValue = "确定修改此标签";
                TitleName = "通用常规标签编辑修改";
                // Both branches set the same script call, so LabelType is "showtab(1);" for any
                // non-empty label text.
                if (txt.ToLower().IndexOf("readarticlecate") != -1)
                {
                    LabelType = "showtab(1);";
                }
                else
                {
                    LabelType = "showtab(1);";
                }
            }
            else
            {
                // Defaults for a new label; fields not set here, such as OrderField or Marquee,
                // stay empty.
                Count = "10";
                OutStyle = "out_Table";
                LabelCss = "classname";
                ImgLength = "90*90";
                JsViewType = "";
                TitleLength = "30";
                TableWidth = "100%";
                TypeIndex = "1";
                TableCount = "2";
                IsNewWindow = "1";
                ButtonValue = "确定创建此标签";
                TitleName = "通用常规标签创建";
            }
        }

        private void BindData()
        {
            path = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate();
            // The path is relative to the page's folder and combines the selected template name
            // with Style/AS.
            var di = new DirectoryInfo(Server.MapPath("../template/" + path + "/Style/AS"));

            // When the directory is missing, the table has no columns or rows and both lists are
            // bound to an empty view.
            var dt = new DataTable("TplTable");
            if (di.Exists)
            {
                FileSystemInfo[] TplFiles = di.GetFileSystemInfos();
                dt.Columns.Add("Name", typeof (String));
                for (int i = 0; i < TplFiles.Length; i++)
                {
                    // The as-cast drops subdirectories, so only files become options.
                    var file = TplFiles[i] as FileInfo;
                    if (file != null)
                    {
                        DataRow _dr = dt.NewRow();
                        // Replace removes every ".html" occurrence, so "list.html" becomes "list";
                        // names with other extensions are kept whole.
                        _dr["Name"] = TplFiles[i].Name.Replace(".html", "");
                        dt.Rows.Add(_dr);
                        dt.AcceptChanges();
                    }
                }
            }

            DataView dv;
            dv = dt.DefaultView;
            // Both option lists share one view, so they show the same template names.
            MallsTyleOptions.DataSource = dv;
            MallsTyleOptions.DataBind();
            MallsDataOptions.DataSource = dv;
            MallsDataOptions.DataBind();
        }

        /// <summary>
        /// Returns the text written after PropertyName and a "$" in content, or an empty string
        /// when that key is absent.
        /// </summary>
        private string GetProperty(string PropertyName, string content)
        {
            // The "$" is escaped to match a literal dollar sign, and the capture stops at the
            // first ┆ or } or at the end of the text. Because "$" must directly follow the name,
            // "分类" does not match inside "分类序列$...".
            var nReg = PropertyName + "\\$([^┆\\}]*)";
            var r = new Regex(nReg, RegexOptions.IgnoreCase);
            // Only the first occurrence is used, so if a key appears twice the later value is
            // ignored. Matching ignores case, so "loop$5" also counts for "Loop".
            Match m = r.Match(content);
            // A failed match exposes only group 0, so this check turns a missing key into an empty
            // string.
            if (m.Groups.Count == 1) return "";
            return m.Groups[1].ToString();
        }
    }
}
