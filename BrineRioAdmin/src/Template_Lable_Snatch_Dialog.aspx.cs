/*
 * Fills an admin dialog for creating or editing a snatch-list label from the label text in query
 * parameter t. Each setting is read into a public string field, or fixed defaults are used when t
 * is empty. On the first request only, BindData binds the names of the files in the selected
 * template's Style/SS folder to a list control. BindShow runs on every request and uses
 * GetProperty to pull each value out of the text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Text.RegularExpressions;

using BrineRio.Data;

namespace BrineRio.Admin
{
    public partial class Template_Lable_Snatch_Dialog : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Selected template name, filled only by BindData on the first request.
        /// </summary>
        private string path = string.Empty;
        /// <summary>
        /// Label text from query parameter t; empty means a new label is being created.
        /// </summary>
        private string txt = string.Empty;
        public string Count=string.Empty;
        public string OutStyle=string.Empty;
        public string LabelCss=string.Empty;
        public string StyleName=string.Empty;
        public string ImgLength=string.Empty;
        public string OrderField=string.Empty;
        public string OrderDirection=string.Empty;
        public string JsViewType=string.Empty;
        public string WaitNum=string.Empty;
        public string HeightNum=string.Empty;
        public string TitleLength=string.Empty;
        public string CategoryType=string.Empty;
        public string CategoryIndex=string.Empty;
        public string TypeIndex=string.Empty;
        public string ProductDate=string.Empty;
        public string StartNum=string.Empty;
        public string TableWidth=string.Empty;
        public string TableWidthType=string.Empty;
        public string TableCount=string.Empty;
        public string ShortContentLength=string.Empty;
        public string DateFormat=string.Empty;
        public string WidthNum=string.Empty;
        public string Marquee=string.Empty;
        public string MarqueeSpeed=string.Empty;
        public string MarqueeHeight=string.Empty;
        public string IsNewWindow=string.Empty;
        public string PageCount=string.Empty;
        public string PageSyle=string.Empty;
        public string ButtonValue = string.Empty;
        public string TitleName = string.Empty;
        public string LabelType = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.IsLogin();
            this.txt = Request.QueryString["t"] != null ? Request.QueryString["t"] : "";

            // The style list is bound only on the first request; BindShow below runs every time
            // because the fields start empty on each request.
            if (!IsPostBack)
            {
                this.BindData();
            }
            this.BindShow();
        }
        private void BindShow()
        {        
            if (this.txt != "")
            {
                // A key absent from the text leaves its field as an empty string.
                Count = this.GetProperty("Loop", this.txt);
                OutStyle = this.GetProperty("输出格式", this.txt);
                LabelCss = this.GetProperty("标签样式", this.txt);
                StyleName = this.GetProperty("引用样式", this.txt);
                ImgLength = this.GetProperty("缩略图宽高", this.txt);
                OrderField = this.GetProperty("排列字段", this.txt);
                OrderDirection = this.GetProperty("排列方式", this.txt);
                JsViewType = this.GetProperty("展示效果", this.txt);
                WaitNum = this.GetProperty("滚动间隔", this.txt);
                // HeightNum and MarqueeHeight below are read with the same key, 滚动高度, so they
                // always hold the same value.
                HeightNum = this.GetProperty("滚动高度", this.txt);
                TitleLength = this.GetProperty("标题数", this.txt);
                CategoryType = this.GetProperty("分类", this.txt);
                CategoryIndex = this.GetProperty("分类序列", this.txt);
                // The type and start-number keys differ from those used by the article label
                // dialog, so each label kind carries its own keys.
                TypeIndex = this.GetProperty("夺宝奇兵类型", this.txt);
                ProductDate = this.GetProperty("多少天", this.txt);
                StartNum = this.GetProperty("夺宝奇兵开始序号", this.txt);
                TableWidth = this.GetProperty("标签宽度", this.txt);
                TableCount = this.GetProperty("排列列数", this.txt);
                ShortContentLength = this.GetProperty("简介长度", this.txt);
                DateFormat = this.GetProperty("日期格式", this.txt);
                WidthNum = this.GetProperty("滚动宽度", this.txt);
                Marquee = this.GetProperty("滚动方向", this.txt);
                MarqueeSpeed = this.GetProperty("滚动速度", this.txt);
                MarqueeHeight = this.GetProperty("滚动高度", this.txt);
                IsNewWindow = this.GetProperty("打开窗口", this.txt);
                PageSyle = this.GetProperty("分页样式", this.txt);
                ButtonValue = "确定修改此标签";
                TitleName = "夺宝奇兵列表标签编辑修改";

                // Any text containing snatchlist, in any case, selects showHiddenField(2); every
                // other edited label gets showHiddenField(1), so LabelType is never empty in this
                // branch.
                if (this.txt.ToLower().IndexOf("snatchlist") != -1)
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
                // Defaults for a new label. Fields such as WaitNum or Marquee are not set here and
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
                TitleName = "夺宝奇兵列表标签创建";


            }
        }
        private void BindData()
        {
            this.path = DatabaseProvider.GetInstance().GetSelectedTemplate();
            // The path is built from the template name returned by the data provider, under
            // ../template/.
            DirectoryInfo thisDirectory = new DirectoryInfo(this.Server.MapPath("../template/" + this.path + "/Style/SS"));
            DataTable dt = new DataTable("TplTable");
            if (thisDirectory.Exists)
            {
                FileSystemInfo[] fsi = thisDirectory.GetFileSystemInfos();
                dt.Columns.Add("Name", System.Type.GetType("System.String"));
                for (int i = 0; i < fsi.Length; i++)
                {
                    // Only files are listed; entries that are not FileInfo, such as subfolders,
                    // are skipped.
                    FileInfo tmpFileInfo = fsi[i] as FileInfo;
                    if (tmpFileInfo != null)
                    {
                        DataRow dr = dt.NewRow();
                        // Every ".html" in the name is removed, so "list.html" is shown as "list".
                        dr["Name"] = fsi[i].Name.Replace(".html", "");

                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            // An empty view is bound even when the folder is missing, which leaves the list
            // without entries.
            DataView dv = dt.DefaultView;
            MallsTyleOptions.DataSource = dv;
            MallsTyleOptions.DataBind();
        }        
        private string GetProperty(string PropertyName, string content)
        {
            // Captures everything after "PropertyName$" up to ┆ or }, ignoring case and using the
            // first match only.
            Regex everythingExpression = new Regex(PropertyName + "\\$([^┆\\}]*)", RegexOptions.IgnoreCase);
            Match regexMatch = everythingExpression.Match(content);
            // Without a match only the whole-match group exists, so the method returns "";
            // "Loop$8}" with key Loop returns "8".
            if (regexMatch.Groups.Count == 1)
            {
                return "";
            }
            else
            {
                return regexMatch.Groups[1].ToString();
            }
        }
    }
}
