/*
 * Builds an admin dialog for creating or editing a general template label. On every request it
 * reads the label text from the "t" query string. When that text is non-empty, BindShow pulls each
 * setting out of it with GetProperty, and BindLabelType picks which tab script to run; otherwise
 * BindShow sets fixed defaults for a new label. On the first request only, BindData lists the file
 * names in the selected template's Style/PUB folder and binds them to two list controls. The
 * results are held in public string fields that BindShow refills on each request.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.IO;
using Resources;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
namespace BrineRio.Admin
{
    public partial class Template_Lable_Public_Dialog : System.Web.UI.Page
    {
        /// <summary>
        /// Name of the currently selected template folder; BindData sets it and uses it only to
        /// build the style directory path.
        /// </summary>
        private string path = string.Empty;
        /// <summary>
        /// Raw label text taken from the "t" query string; an empty value means a new label is
        /// being created rather than an existing one edited.
        /// </summary>
        private string txt = string.Empty;

        /// <summary>
        /// Public settings for the page; each starts empty, and BindShow fills them on every
        /// request, either from the parsed label text or from the creation defaults.
        /// </summary>
        public string Count = string.Empty;
        public string OutStyle = string.Empty;
        public string LabelCss = string.Empty;
        public string StyleName = string.Empty;
        public string ImgLength = string.Empty;//图片大小
        public string OrderField = string.Empty;//排列字段
        public string OrderDirection = string.Empty;//排列方式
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
        public string StyleNameAfter = string.Empty;
        public string ButtonValue = string.Empty;
        public string TitleName = string.Empty;
        public string LabelType = string.Empty;
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            new BrineRio.Web.UI.AdminPage().IsLogin();
            // A missing "t" parameter becomes an empty string, so later checks compare against ""
            // and never see null.
            txt = Request.QueryString["t"] == null ? "" : Request.QueryString["t"];
            // The file list is bound only on the first request, and on postback the list controls
            // rely on their own state. BindShow below runs every time because the public fields
            // are rebuilt with each new page instance.
            if (!IsPostBack)
            {
                BindData();
            }
            BindShow();
        }
        /// <summary>
        /// 是修改还是创建
        /// </summary>
        private void BindShow()
        {
            if (txt != "")
            {
                // Each value is the text after "Name$" up to the next ┆ or } in the label. For
                // example, "Loop$10┆" gives Count "10", and a key that is absent yields "".
                Count = GetProperty("Loop", txt);
                OutStyle = GetProperty("输出格式", txt);
                LabelCss = GetProperty("标签样式", txt);
                // GetProperty matches anywhere in the text, so 引用样式 also matches inside 登陆后引用样式;
                // whichever occurrence comes first in the label supplies StyleName.
                StyleName = GetProperty("引用样式", txt);
                ImgLength = GetProperty("缩略图宽高", txt);
                OrderField = GetProperty("排列字段", txt);
                OrderDirection = GetProperty("排列方式", txt);
                JsViewType = GetProperty("展示效果", txt);
                WaitNum = GetProperty("滚动间隔", txt);
                HeightNum = GetProperty("滚动高度", txt);
                TitleLength = GetProperty("标题数", txt);
                CategoryType = GetProperty("分类", txt);
                CategoryIndex = GetProperty("分类序列", txt);
                TypeIndex = GetProperty("分类类型", txt);
                ProductDate = GetProperty("多少天", txt);
                StartNum = GetProperty("开始序号", txt);
                TableWidth = GetProperty("标签宽度", txt);
                TableCount = GetProperty("排列列数", txt);
                ShortContentLength = GetProperty("简介长度", txt);
                DateFormat = GetProperty("日期格式", txt);
                WidthNum = GetProperty("滚动宽度", txt);
                Marquee = GetProperty("滚动方向", txt);
                MarqueeSpeed = GetProperty("滚动速度", txt);
                // This reads the same 滚动高度 key as HeightNum above, so both fields end up with the
                // same value.
                MarqueeHeight = GetProperty("滚动高度", txt);
                IsNewWindow = GetProperty("打开窗口", txt);
                PageSyle = GetProperty("分页样式", txt);
                StyleNameAfter = GetProperty("登陆后引用样式", txt);
                ButtonValue = "确定修改此标签";
                TitleName = "通用常规标签编辑修改";
                // Sets LabelType from keywords found in the label; if none match, it keeps its
                // empty initial value.
                BindLabelType(txt, ref LabelType);
            }
            else
            {
                // Defaults for a new label. Fields not set here, such as OrderField, StyleName and
                // DateFormat, stay empty.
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

        /// <summary>
        /// Picks a showtab(n); script string for the first keyword found in the label, compared
        /// case-insensitively. Order matters because some keywords contain others: kftbutton is
        /// tested before kft, and onlinetoolfloat before onlinetool, so "kftbutton" yields
        /// showtab(15); rather than showtab(14);. When no keyword occurs, LabelType is left
        /// unchanged. The parameters shadow the fields of the same names, and the ref argument from
        /// BindShow writes straight into the field.
        /// </summary>
        private void BindLabelType(string txt, ref string LabelType)
        {
            if (txt.ToLower().IndexOf("shippingAdvice".ToLower()) != -1)
            {
                LabelType = "showtab(1);";
            }
            else
                if (txt.ToLower().IndexOf("imglink".ToLower()) != -1)
                {
                    LabelType = "showtab(2);";
                }
                else
                    if (txt.ToLower().IndexOf("wordlink".ToLower()) != -1)
                    {
                        LabelType = "showtab(3);";
                    }
                    else
                        if (txt.ToLower().IndexOf("poll".ToLower()) != -1)
                        {
                            LabelType = "showtab(4);";
                        }
                        else
                            if (txt.ToLower().IndexOf("gbook".ToLower()) != -1)//gbook
                            {
                                LabelType = "showtab(13);";
                            }
                            else
                                if (txt.ToLower().IndexOf("productkey".ToLower()) != -1)
                                {
                                    LabelType = "showtab(6);";
                                }
                                else
                                    if (txt.ToLower().IndexOf("infodetail".ToLower()) != -1)
                                    {
                                        LabelType = "showtab(9);";
                                    }
                                    else
                                        if (txt.ToLower().IndexOf("articlekey".ToLower()) != -1)
                                        {
                                            LabelType = "showtab(7);";
                                        }
                                        else
                                            if (txt.ToLower().IndexOf("infosearch".ToLower()) != -1)
                                            {
                                                LabelType = "showtab(8);";
                                            }
                                            else
                                                    if (txt.ToLower().IndexOf("helpcate".ToLower()) != -1)
                                                    {
                                                        LabelType = "showtab(10);";
                                                    }
                                                    else
                                                        if (txt.ToLower().IndexOf("helplist".ToLower()) != -1)
                                                        {
                                                            LabelType = "showtab(11);";
                                                        }
                                                        else
                                                            if (txt.ToLower().IndexOf("readhelp".ToLower()) != -1)
                                                            {
                                                                LabelType = "showtab(12);";
                                                            }
                                                            else
                                                                if (txt.ToLower().IndexOf("kftbutton".ToLower()) != -1)
                                                                {
                                                                    LabelType = "showtab(15);";
                                                                }
                                                                else
                                                                    if (txt.ToLower().IndexOf("kft".ToLower()) != -1)
                                                                    {
                                                                        LabelType = "showtab(14);";
                                                                    }
                                                                    else
                                                                        if (txt.ToLower().IndexOf("onlinetoolfloat".ToLower()) != -1)
                                                                        {
                                                                            LabelType = "showtab(18);";
                                                                        }
                                                                        else
                                                                            if (txt.ToLower().IndexOf("onlinetool".ToLower()) != -1)
                                                                            {
                                                                                LabelType = "showtab(5);";

                                                                            }
                                                                            else
                                                                                if (txt.ToLower().IndexOf("userlogin".ToLower()) != -1)
                                                                                {
                                                                                    LabelType = "showtab(17);";

                                                                                }
        }
        /// <summary>
        /// 绑定文件列表
        /// </summary>
        private void BindData()
        {
            // The template folder name comes from the data provider, and the style files are
            // looked up under ../template/<name>/Style/PUB, mapped relative to this page.
            path = DatabaseProvider.GetInstance().GetSelectedTemplate();
            DirectoryInfo TplDirectory = new DirectoryInfo(Server.MapPath("../template/" + path + "/Style/PUB"));
            DataTable Table = new DataTable("TplTable");
            // When the folder is missing, the table has no columns and no rows, and both lists are
            // bound to that empty view.
            if (TplDirectory.Exists)
            {
                //此数组用于存储所有模版
                FileSystemInfo[] TplList = TplDirectory.GetFileSystemInfos();
                //定义模版字段名
                Table.Columns.Add("Name", typeof(string));
                for (int i = 0; i < TplList.Length; i++)
                {
                    // Only files are listed; subdirectories fail the FileInfo cast and are
                    // skipped.
                    if (TplList[i] as FileInfo != null)
                    {
                        DataRow Row = Table.NewRow();
                        // Every ".html" in the name is removed, so "news.html" is listed as
                        // "news"; files with other extensions keep their full names.
                        Row["Name"] = TplList[i].Name.Replace(".html", "");
                        Table.Rows.Add(Row);
                        Table.AcceptChanges();
                    }
                }
            }
            // Both list controls are bound to one shared view, so they offer the same names.
            DataView TplView = Table.DefaultView;
            MallsTyleOptions.DataSource = TplView;
            MallsTyleOptions.DataBind();

            MallsDataOptions.DataSource = TplView;
            MallsDataOptions.DataBind();

        }

        /// <summary>
        /// Returns the first value stored for PropertyName, or "" when the key does not occur. The
        /// name is used as pattern text exactly as given, followed by a literal $ and a capture of
        /// every character up to the next ┆ or }. For example, with the name 标题数 and the text
        /// "标题数$30┆" it returns "30". A key that is present with nothing after the $ also returns
        /// "".
        /// </summary>
        private string GetProperty(string PropertyName, string content)
        {
            Regex r = new Regex(PropertyName + @"\$([^┆\}]*)",
                RegexOptions.IgnoreCase);
            Match m = r.Match(content);
            // A failed match exposes only group 0, so a count of 1 means the key was not found.
            if (m.Groups.Count == 1)
            {
                return "";
            }
            else
                return m.Groups[1].ToString();
        }
    }
}
