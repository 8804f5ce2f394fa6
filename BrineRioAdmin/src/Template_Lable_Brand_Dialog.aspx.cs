/*
 * Backs an admin dialog that creates or edits a brand-list template label. Page_Load reads the
 * existing label text from query parameter t. On the first request BindData lists the style file
 * names from the selected template's Style/YS folder in a repeater; this page has no category
 * list. BindShow then runs on every request. It either pulls each setting from the label text with
 * GetProperty or applies creation defaults, and stores the results in public string fields along
 * with button text, title and a showHiddenField call.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using BrineRio.Data;
using BrineRio.Config;
using BrineRio.Control;
using System.IO;
using BrineRio.Common;
using System.Data.Common;
using System.Data;
using BrineRio.Entity;
using BrineRio.Template;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public class Template_Lable_Brand_Dialog : AdminPage
    {
        /// <summary>
        /// Filled by ASP.NET from the markup control with the same ID.
        /// </summary>
        protected Repeater MallsTyleOptions;
        protected HtmlForm form1;

        #region 公共变量
        private string path = string.Empty;
        /// <summary>
        /// Label text from query parameter t; empty selects the create branch of BindShow.
        /// </summary>
        private string txt = string.Empty;
        /// <summary>
        /// Display values start empty and are reassigned by BindShow on every request, because
        /// plain fields do not survive a postback.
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
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            txt = Request.QueryString["t"] == null ? "" : Request.QueryString["t"];
            if (!IsPostBack)
            {
                // First request only; the repeater's items are restored from ViewState on
                // postbacks.
                BindData();
            }
            BindShow();
        }

        /// <summary>
        /// 回填编辑显示值
        /// </summary>
        private void BindShow()
        {
            if (txt != "")
            {
                //正则表达式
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
                CategoryType = GetProperty("分类", txt);
                CategoryIndex = GetProperty("分类序列", txt);
                // Type and start index are read from the brand-specific keys 品牌类型 and 品牌开始序号. The
                // other keys are the same as those in the article dialog.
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
                // Reads the same key as HeightNum, so both fields always hold the same value.
                MarqueeHeight = GetProperty("滚动高度", txt);
                IsNewWindow = GetProperty("打开窗口", txt);
                PageSyle = GetProperty("分页样式", txt);
                ButtonValue = "确定修改此标签";
                TitleName = "品牌列表标签编辑修改";
                // Label text containing "mallcoupon", in any case, gives showHiddenField(1); all
                // other label text gives showHiddenField(2).
                if (txt.ToLower().IndexOf("mallcoupon") == -1)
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
                // Defaults used when no label text is passed.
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
                TitleName = "优惠券列表标签创建";
            }
        }

        /// <summary>
        /// 绑定要展示的数据
        /// </summary>
        private void BindData()
        {
            path = DatabaseProvider.GetInstance().GetSelectedTemplate();

            // Style names come from ../template/{path}/Style/YS under the selected template.
            DirectoryInfo TheFolder = new DirectoryInfo(Server.MapPath("../template/" +path+ "/Style/YS"));
            DataTable dt = new DataTable("TplTable");
            // When the folder is absent, the repeater is bound to an empty table with no columns.
            if (TheFolder.Exists)
            {
                FileSystemInfo[] fileinfo = TheFolder.GetFileSystemInfos();
                dt.Columns.Add("Name", System.Type.GetType("System.String"));
                for (int i = 0; i < fileinfo.Length; i++)
                {
                    if (fileinfo[i] is System.IO.FileInfo)
                    {
                        DataRow dr1 = dt.NewRow();
                        // Every ".html" in the file name is removed, not only a trailing one.
                        dr1["Name"] = fileinfo[i].Name.Replace(".html", "");
                        dt.Rows.Add(dr1);
                        dt.AcceptChanges();
                    }
                }
            }
            DataView tblView = new DataView(dt); 
            this.MallsTyleOptions.DataSource = tblView;
            this.MallsTyleOptions.DataBind();
        }

        /// <summary>
        /// 获取参数值
        /// </summary>
        /// <param name="PropertyName">参数名称</param>
        /// <param name="content">要获取的字符传</param>
        private string GetProperty(string PropertyName, string content)
        {
            // Captures the text after "Name$" up to the first "┆" or "}". For example, "品牌类型$2┆"
            // gives "2". Matching ignores case, and the first occurrence wins.
            Regex r = new Regex(PropertyName + "\\$([^┆\\}]*)", RegexOptions.IgnoreCase);

            Match m = r.Match(content);

            // A failed match exposes only the whole-match group, so a missing key returns an empty
            // string.
            if (m.Groups.Count == 1)
            {
                return "";
            }

            // HTML-encoded, so the captured text can be placed into markup without being read as
            // tags.
            return HttpUtility.HtmlEncode(m.Groups[1].ToString());
        }
        #region V3.7开始提供的自有属性、函数
        /// <summary>
        /// 功能：20080201获取已定义属性Profile。
        /// </summary>
        /// 
        protected new DefaultProfile Profile
        {
            // Typed access to the context profile; the cast throws if the profile is of another
            // type.
            get { return (DefaultProfile)this.Context.Profile; }
        }
        /// <summary>
        /// 功能：20080201获取当前上下文中的ApplicationInstance对象。
        /// </summary>
        ///
        protected new HttpApplication ApplicationInstance
        {
            get
            {
                // Same object as the context's ApplicationInstance, exposed under the hiding
                // property.
                return this.Context.ApplicationInstance;
            }
        }
        #endregion
  
    }
}
