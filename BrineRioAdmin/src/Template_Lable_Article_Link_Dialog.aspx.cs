/*
 * Fills an admin dialog for creating or editing an article label. The label text arrives in query
 * parameter t. When t is set, each setting is pulled out of it into a public string field; when it
 * is empty, fixed defaults are used instead. On the first request only, BindData lists the files
 * in the selected template's Style/AS and Style/MS folders and binds their names to two list
 * controls. BindShow runs on every request, after BindData when both run, and calls GetProperty
 * once per setting.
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
    public partial class Template_Lable_Article_Link_Dialog : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Name of the selected template. It is set only in BindData, so it stays empty on
        /// postbacks.
        /// </summary>
        private string path=string.Empty;
        /// <summary>
        /// Raw label text from query parameter t. Empty means a new label is being created, and
        /// BindShow uses defaults.
        /// </summary>
        private string txt = string.Empty;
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
            this.IsLogin();

            // A missing t becomes an empty string rather than null, so BindShow can test it with a
            // plain comparison.
            this.txt = Request.QueryString["t"] != null ? Request.QueryString["t"] : "";

            // The template file lists are built only on the first request; on postbacks the list
            // controls are not rebound here.
            if (!IsPostBack)
            {
                this.BindData();
            }
            // Runs on every request because the public fields are plain members of a new page
            // instance each time, and would otherwise be empty on postback.
            this.BindShow();
        }
        private void BindShow()
        {        
            if (this.txt != "")
            {
                // Each setting is looked up by its key in the label text. A missing key yields an
                // empty string, so the field stays blank; for example, a label containing Loop$10┆
                // gives Count = "10".
                Count = this.GetProperty("Loop", this.txt);
                OutStyle = this.GetProperty("输出格式", this.txt);
                LabelCss = this.GetProperty("标签样式", this.txt);
                StyleName = this.GetProperty("引用样式", this.txt);
                ImgLength = this.GetProperty("缩略图宽高", this.txt);
                OrderField = this.GetProperty("排列字段", this.txt);
                OrderDirection = this.GetProperty("排列方式", this.txt);
                TitleLength = this.GetProperty("标题数", this.txt);
                CategoryType = this.GetProperty("分类", this.txt);
                CategoryIndex = this.GetProperty("分类序列", this.txt);
                TypeIndex = this.GetProperty("商品类型", this.txt);
                ProductDate = this.GetProperty("多少天", this.txt);
                StartNum = this.GetProperty("商品开始序号", this.txt);
                TableWidth = this.GetProperty("标签宽度", this.txt);
                TableCount = this.GetProperty("排列列数", this.txt);
                ShortContentLength = this.GetProperty("简介长度", this.txt);
                DateFormat = this.GetProperty("日期格式", this.txt);
                IsNewWindow = this.GetProperty("打开窗口", this.txt);
                PageSyle = this.GetProperty("分页样式", this.txt);
                // The title and button texts mark the dialog as editing an existing label rather
                // than creating one.
                TitleName = "文章常规标签编辑修改";
                ButtonValue = "确定修改此标签";

                // Picks the tab script from the first keyword found in the lower-cased text,
                // checked in this order. A text with both articleself and articlemall gets
                // showtab(2); a text with none of the four leaves LabelType empty.
                if (this.txt.ToLower().IndexOf("readarticle") != -1)
                {
                    LabelType = "showtab(1);";
                }
                else
                    if (this.txt.ToLower().IndexOf("articleself") != -1)
                    {
                        LabelType = "showtab(2);";
                    }
                    else
                        if (this.txt.ToLower().IndexOf("articlemall") != -1)
                        {
                            LabelType = "showtab(3);";
                        }
                        else
                            if (this.txt.ToLower().IndexOf("articlereview") != -1)
                            {
                                LabelType = "showtab(4);";
                            }
            }
            else
            {
                // Defaults for a new label: ten items, table output, 90*90 thumbnails,
                // 30-character titles, two columns and full width. Fields not set here, such as
                // OrderField, stay empty.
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
                TitleName = "文章常规标签编辑创建";

            }
        }
        private void BindData()
        {
            // The template name is put into a path under ../template/, so it decides which Style
            // folders are read.
            this.path = DatabaseProvider.GetInstance().GetSelectedTemplate();

            DirectoryInfo thisDirectory = new DirectoryInfo(this.Server.MapPath("../template/" + this.path + "/Style/AS"));
            DataTable dt = new DataTable("TplTable");
            // If the folder is missing, the table gets no column and no rows, and the empty view
            // is still bound, which leaves the list blank.
            if (thisDirectory.Exists)
            {
                FileSystemInfo[] fsi = thisDirectory.GetFileSystemInfos();
                dt.Columns.Add("Name", System.Type.GetType("System.String"));
                for (int i = 0; i < fsi.Length; i++)
                {
                    // Subdirectories fail the FileInfo cast and are skipped, so only files are
                    // listed.
                    FileInfo tmpFileInfo = fsi[i] as FileInfo;
                    if (tmpFileInfo != null)
                    {
                        DataRow dr = dt.NewRow();
                        // Replace removes every ".html" in the name, not just a trailing one:
                        // "news.html" becomes "news", and "a.html.bak" becomes "a.bak".
                        dr["Name"] = fsi[i].Name.Replace(".html", "");

                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            DataView dv = dt.DefaultView;
            MallsArticleOptions.DataSource = dv;
            MallsArticleOptions.DataBind();



            // Same listing for the Style/MS folder. It uses a fresh table so that rows from the AS
            // listing do not carry over into the second control.
            thisDirectory = new DirectoryInfo(this.Server.MapPath("../template/" + this.path + "/Style/MS"));
            dt = new DataTable("TplTable");
            if (thisDirectory.Exists)
            {
                FileSystemInfo[] fsi = thisDirectory.GetFileSystemInfos();
                dt.Columns.Add("Name", System.Type.GetType("System.String"));
                for (int i = 0; i < fsi.Length; i++)
                {
                    FileInfo tmpFileInfo = fsi[i] as FileInfo;
                    if (tmpFileInfo != null)
                    {
                        DataRow dr = dt.NewRow();
                        dr["Name"] = fsi[i].Name.Replace(".html", "");

                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            dv = dt.DefaultView;
            MallsTyleOptions.DataSource = dv;
            MallsTyleOptions.DataBind();
           
        }  
        /// <summary>
        /// Returns the text after "PropertyName$" up to the next ┆ or }, or to the end of content.
        /// Matching ignores case, and only the first occurrence is used.
        /// </summary>
        private string GetProperty(string PropertyName, string content)
        {
            Regex everythingExpression = new Regex(PropertyName + "\\$([^┆\\}]*)", RegexOptions.IgnoreCase);
            Match regexMatch = everythingExpression.Match(content);
            // A failed match has only the whole-match group, so a count of one means the key was
            // not found and "" is returned. For example, content "标题数$30}" with key 标题数 yields
            // "30"; a key followed directly by ┆ also yields "".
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
