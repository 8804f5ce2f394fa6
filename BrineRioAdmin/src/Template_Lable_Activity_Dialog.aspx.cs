/*
 * Backs a dialog for creating or editing an activity-list label. On every request Page_Load checks
 * the login and reads the raw label text from the "t" query value. On the first request BindData
 * fills two repeaters with the file names found under the selected template's Style/HS and
 * Style/MS folders. BindShow then runs on every request: it either parses each setting out of the
 * label text with GetProperty or fills create-mode defaults, leaving the results in the page's
 * public string fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Profile;
using System.Web.Security.AntiXss;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using System.Text.RegularExpressions;
using BrineRio.Common;
using BrineRio.Template;
using BrineRio.Data;

namespace BrineRio.Admin
{
    public partial class Template_Lable_Activity_Dialog : BrineRio.Web.UI.AdminPage
    {
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Template folder name; it is set only in BindData, so on a postback it stays empty.
        /// </summary>
        string path = String.Empty;
        /// <summary>
        /// Raw label text from the query string; an empty value means a new label is being created.
        /// </summary>
        string txt = String.Empty;

        /// <summary>
        /// Each public field holds one label setting as text; BindShow refills them on every
        /// request, postbacks included.
        /// </summary>
        public string Count = String.Empty;
        public string OutStyle = String.Empty;
        public string LabelCss = String.Empty;
        public string StyleName = String.Empty;
        public string ImgLength = String.Empty;
        public string OrderField = String.Empty;
        public string OrderDirection = String.Empty;
        public string JsViewType = String.Empty;
        public string WaitNum = String.Empty;
        public string HeightNum = String.Empty;
        public string TitleLength = String.Empty;
        public string CategoryType = String.Empty;
        public string CategoryIndex = String.Empty;
        public string TypeIndex = String.Empty;
        public string ProductDate = String.Empty;
        public string StartNum = String.Empty;
        public string TableWidth = String.Empty;
        public string TableWidthType = String.Empty;
        public string TableCount = String.Empty;
        public string ShortContentLength = String.Empty;
        public string DateFormat = String.Empty;
        public string WidthNum = String.Empty;
        public string Marquee = String.Empty;
        public string MarqueeSpeed = String.Empty;
        public string MarqueeHeight = String.Empty;
        public string IsNewWindow = String.Empty;
        public string PageCount = String.Empty;
        public string PageSyle = String.Empty;
        public string ButtonValue = String.Empty;
        public string TitleName = String.Empty;
        public string LabelType = String.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            // A missing "t" value becomes an empty string rather than null, so the checks below
            // never meet null.
            txt = Request.QueryString["t"] == null ? "" : Request.QueryString["t"];//接受值
            if (!IsPostBack)
            {
                // The folder listings are bound only on the first request.
                BindData();
            }
            BindShow();
        }
        /// <summary>
        /// 初始化页面数据
        /// </summary>
        private void BindShow()
        {
            // Non-empty text means edit mode, and every setting is parsed from it; otherwise
            // defaults are used.
            if (txt != "")
            {
                //调取参数
                Count = GetProperty("Loop", txt);
                // Any property absent from the label text comes back as an empty string.
                OutStyle = GetProperty("输出格式", txt);
                LabelCss = GetProperty("标签样式", txt);
                StyleName = GetProperty("引用样式", txt);
                ImgLength = GetProperty("缩略图宽高", txt);
                OrderField = GetProperty("排列字段", txt);
                OrderDirection = GetProperty("排列方式", txt);
                JsViewType = GetProperty("展示效果", txt);
                WaitNum = GetProperty("滚动间隔", txt);
                // HeightNum and MarqueeHeight (below) read the same key, so they always hold the
                // same value.
                HeightNum = GetProperty("滚动高度", txt);
                TitleLength = GetProperty("标题数", txt);
                CategoryType = GetProperty("分类", txt);
                CategoryIndex = GetProperty("分类序列", txt);
                TypeIndex = GetProperty("活动类型", txt);
                ProductDate = GetProperty("多少天", txt);
                StartNum = GetProperty("活动开始序号", txt);
                TableWidth = GetProperty("标签宽度", txt);
                TableCount = GetProperty("排列列数", txt);
                ShortContentLength = GetProperty("简介长度", txt);
                DateFormat = GetProperty("日期格式", txt);
                WidthNum = GetProperty("滚动宽度", txt);
                Marquee = GetProperty("滚动方向", txt);
                MarqueeSpeed = GetProperty("滚动速度", txt);
                MarqueeHeight = GetProperty("滚动高度", txt);
                IsNewWindow = GetProperty("打开窗口", txt);
                PageSyle = GetProperty("分页样式", txt);
                ButtonValue = "确定修改此标签";
                TitleName = "活动列表标签编辑修改";
                // Case-insensitive search of the whole label text, so "activity" anywhere in it,
                // even inside a value, selects variant 1; LabelType holds a script call string.
                if (txt.ToLower().IndexOf("activity") != -1)
                {
                    LabelType = "showHiddenField(1);";//特有属性的标签
                }
                else
                {
                    LabelType = "showHiddenField(2);";//不特有属性的标签
                }
            }
            else
            {
                // Create mode sets only these fields; the others, such as StyleName and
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
                TitleName = "活动列表标签创建";
            }
        }
        /// <summary>
        /// 绑定
        /// </summary>
        private void BindData()
        {
            //风格选择
            path = DatabaseProvider.GetInstance().GetSelectedTemplate();
            // Lists file names from ../template/{path}/Style/HS; the repeater below does the same
            // for Style/MS.
            MallsTyleOptions.DataSource = GetDV("HS", path);
            MallsTyleOptions.DataBind();
            //风格样式选择
            Repeater1.DataSource = GetDV("MS", path);
            Repeater1.DataBind();
        }

        private DataView GetDV(string folder, string path)
        {
            // The path is relative to this page's folder.
            DirectoryInfo Dir = new DirectoryInfo(Server.MapPath("../template/" + path + "/Style/" + folder));
            DataTable Tpl = new DataTable("TplTable");
            // If the folder is missing, the view has no columns and no rows, so the repeater
            // renders no items.
            if (Dir.Exists)
            {
                FileSystemInfo[] Fs = Dir.GetFileSystemInfos();
                Tpl.Columns.Add("Name", typeof(string));

                for (int i = 0; i < Fs.Length; i++)
                {
                    // Subfolders are skipped; only files become rows.
                    if (Fs[i] as FileInfo != null)
                    {
                        DataRow newRow = Tpl.NewRow();
                        // Replace strips ".html" wherever it occurs in the name, and other
                        // extensions stay, e.g. "blue.css" remains "blue.css".
                        newRow["Name"] = Fs[i].Name.Replace(".html", "");
                        Tpl.Rows.Add(newRow);
                        Tpl.AcceptChanges();
                    }
                }
            }
            return Tpl.DefaultView;
        }

        private string GetProperty(string PropertyName, string content)//获取标签中对应的数据
        {
            // The name must be followed by a literal "$", and the capture runs up to the next "┆"
            // or "}"; e.g. "Loop" on "{Loop$10┆…}" gives "10". Only the first match counts, and
            // the name is used as a regex pattern, not escaped.
            Regex reg = new Regex(PropertyName + "\\$([^┆\\}]*)", RegexOptions.IgnoreCase);
            Match mat = reg.Match(content);
            // A missing property yields an empty string instead of a failed group.
            if (mat.Groups.Count == 1)
            {
                return "";
            }
            return mat.Groups[1].ToString();
        }
    }
}
