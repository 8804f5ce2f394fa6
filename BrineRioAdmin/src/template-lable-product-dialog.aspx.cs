/*
 * Backs a dialog for creating or editing a brand list label. It fills public string fields either
 * from the label text passed in the query value t or, when t is missing, with creation defaults.
 * BindShow runs on every request and uses GetProperty to pull each key$value pair out of the
 * label. It also picks the edit or create captions and a showHiddenField script call. BindData
 * runs only on the first load and lists the style files under Style/BS of the selected template in
 * a single option list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.IO;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class Template_Lable_Brand_Dialog_New : AdminPage
    {
        private string path = string.Empty;
        /// <summary>
        /// Raw label text from the query string; empty when t is absent, which makes BindShow fill
        /// in creation defaults.
        /// </summary>
        private string txt = string.Empty;

        /// <summary>
        /// Label settings filled by BindShow; in edit mode, a key missing from the label leaves its
        /// field empty.
        /// </summary>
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
        public string LabelType = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            if (Request.QueryString["t"] != null)
            {
                this.txt = Request.QueryString["t"].ToString();
            }
            if (!this.IsPostBack)
            {
                BindData();
            }
            // Called on every request, postbacks included, because these fields are not kept
            // between requests.
            BindShow();
        }

        private void BindShow()
        {
            if (txt != "")
            {
                Count = this.GetProperty("Loop", txt);
                OutStyle = this.GetProperty("输出格式", txt);
                LabelCss = this.GetProperty("标签样式", txt);
                StyleName = this.GetProperty("引用样式", txt);
                ImgLength = this.GetProperty("缩略图宽高", txt);
                OrderField = this.GetProperty("排列字段", txt);
                OrderDirection = this.GetProperty("排列方式", txt);
                JsViewType = this.GetProperty("展示效果", txt);
                WaitNum = this.GetProperty("滚动间隔", txt);
                // This key is read again for MarqueeHeight, so both fields always hold the same
                // value.
                HeightNum = this.GetProperty("滚动高度", txt);
                TitleLength = this.GetProperty("标题数", txt);
                CategoryType = this.GetProperty("分类", txt);
                CategoryIndex = this.GetProperty("分类序列", txt);
                TypeIndex = this.GetProperty("品牌类型", txt);
                ProductDate = this.GetProperty("多少天", txt);
                StartNum = this.GetProperty("品牌开始序号", txt);
                TableWidth = this.GetProperty("标签宽度", txt);
                TableCount = this.GetProperty("排列列数", txt);
                ShortContentLength = this.GetProperty("简介长度", txt);
                DateFormat = this.GetProperty("日期格式", txt);
                WidthNum = this.GetProperty("滚动宽度", txt);
                Marquee = this.GetProperty("滚动方向", txt);
                MarqueeSpeed = this.GetProperty("滚动速度", txt);
                MarqueeHeight = this.GetProperty("滚动高度", txt);
                IsNewWindow = this.GetProperty("打开窗口", txt);
                PageSyle = this.GetProperty("分页样式", txt);
                ButtonValue = "确定修改此标签";
                TitleName = "品牌列表标签编辑修改";
                // The lowered text is searched, so "MallBrand" in any case selects
                // showHiddenField(1); any other label selects showHiddenField(2).
                if (txt.ToLower().IndexOf("mallbrand") == -1)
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
                // Defaults for a new label: Count 10, OutStyle out_Table, ImgLength 90*90,
                // TitleLength 30, TableWidth 100%, TableCount 2, and TypeIndex and IsNewWindow set
                // to 1; fields not named here stay empty.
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
                TitleName = "品牌列表标签创建";
            }
        }

        private void BindData()
        {
            // path is set only on the first load, because BindData is not called on postbacks.
            path = DatabaseProvider.GetInstance().GetSelectedTemplate();
            DirectoryInfo dirInfo = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Style/BS"));
            DataTable tplTable = new DataTable("TplTable");
            // If the folder does not exist, the table has no columns or rows, and the list is
            // bound empty.
            if (dirInfo.Exists)
            {
                FileSystemInfo[] files = dirInfo.GetFileSystemInfos();
                tplTable.Columns.Add("Name", typeof(string));
                for (int i = 0; i < files.Length; i++)
                {
                    // Subfolders are skipped; only entries that are files become options.
                    if (files[i] as FileInfo != null)
                    {
                        DataRow newRow = tplTable.NewRow();
                        // Every ".html" in the name is removed; for example, "logo.html" becomes
                        // "logo".
                        newRow["Name"] = files[i].Name.Replace(".html", "");
                        tplTable.Rows.Add(newRow);
                        tplTable.AcceptChanges();
                    }
                }
            }
            DataView view = tplTable.DefaultView;
            MallsTyleOptions.DataSource = view;
            MallsTyleOptions.DataBind();
        }

        /// <summary>
        /// Captures the text that follows the key and a dollar sign, up to the next ┆ or closing
        /// brace, from the first case-insensitive match; with key "Loop" and content
        /// "{Loop$10┆...}", it returns "10". The key is placed into the pattern without escaping.
        /// </summary>
        private string GetProperty(string PropertyName, string content)
        {
            Match m = new Regex(PropertyName + @"\$([^┆\}]*)", RegexOptions.IgnoreCase).Match(content);
            // When nothing matches, only group 0 exists, so the method returns an empty string.
            if (m.Groups.Count == 1)
            {
                return "";
            }
            return m.Groups[1].ToString();
        }
    }
}
