/*
 * Admin page that creates or edits an ad label. The label text arrives in query parameter "t", and
 * its presence decides between edit mode and create mode. Page_Load first runs the admin login
 * check. On the first request only, BindData loads the ads table into both repeaters. On every
 * request, BindShow uses GetProperty to copy each named property out of that text into the public
 * string fields, then sets the heading and button text.
 */
using System;

using System.Text.RegularExpressions;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BrineRio.Common;
using BrineRio.Web;
using BrineRio.Config;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using BrineRio.Template;


namespace BrineRio.Admin
{
    public partial class Template_Lable_Ads : System.Web.UI.Page, IRequiresSessionState
    {
        protected HtmlHead Head1;
        protected Repeater MallsTyleOptions;
        protected Repeater MallsDataOptions;
        protected HtmlForm form1;

        string path = string.Empty;
        string txt = string.Empty; //只读标签内容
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

        /// <summary>
        /// Exposes the request profile cast to DefaultProfile; the cast throws if the configured
        /// profile is a different type.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the query string is read or any data is bound.
            new AdminPage().IsLogin();
            // A missing "t" becomes an empty string, which BindShow treats as create mode.
            txt = Request.QueryString["t"] == null ? "" : Request.QueryString["t"];

            // Binds only on the first request, so postbacks do not query the ads table again.
            if (!IsPostBack)
            { BindData(); }

            // The public fields are not kept between requests, so BindShow runs on postbacks too,
            // re-parsing the same text.
            BindShow();
        }

        private void BindShow()
        {
            // Non-empty label text means an existing label is being edited; every field below is
            // parsed from it.
            if (txt != "")
            {
                Count = GetProperty("Loop",txt);  
                OutStyle=GetProperty("输出格式",txt);    
                LabelCss=GetProperty("标签样式",txt);    
                StyleName =GetProperty("引用样式",txt);  
                ImgLength =GetProperty("缩略图宽高",txt);  
                OrderField =GetProperty("排列字段",txt);    
                OrderDirection =GetProperty("排列方式",txt);  
                JsViewType =GetProperty("展示效果",txt);  
                WaitNum=GetProperty("滚动间隔",txt);  
                HeightNum=GetProperty("滚动高度",txt);  
                TitleLength=GetProperty("标题数",txt);  
                CategoryType=GetProperty("分类",txt);  
                CategoryIndex=GetProperty("分类序列",txt);  
                TypeIndex=GetProperty("活动类型",txt);  
                ProductDate=GetProperty("多少天",txt);  
                StartNum=GetProperty("活动开始序号",txt);  
                TableWidth=GetProperty("标签宽度",txt);  
                TableCount=GetProperty("排列列数",txt);  
                ShortContentLength=GetProperty("简介长度",txt);  
                DateFormat=GetProperty("日期格式",txt);  
                WidthNum=GetProperty("滚动宽度",txt);  
                Marquee=GetProperty("滚动方向",txt);  
                MarqueeSpeed=GetProperty("滚动速度",txt);  
                MarqueeHeight=GetProperty("滚动高度",txt);  
                IsNewWindow=GetProperty("打开窗口",txt);  
                PageSyle=GetProperty("分页样式",txt);  

                TitleName = "广告常规标签编辑修改";
                ButtonValue = "确定修改此标签";
            }
            else
            {
                ButtonValue = "确定创建此标签";
                TitleName = "广告常规标签编辑创建";
            }

        }


        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // A single table backs both repeaters, so both list the same ads in the same order.
            DataTable dataTable = BrineRio.Data.DatabaseProvider.GetInstance().GetAdsAll();

            MallsTyleOptions.DataSource = dataTable.DefaultView;
            MallsTyleOptions.DataBind();

            MallsDataOptions.DataSource = dataTable.DefaultView;
            MallsDataOptions.DataBind();

        }
        #endregion 绑定数据

        #region 正则解析标签
        /// <summary>
        /// 解析PropertyName
        /// </summary>
        /// <param name="PropertyName"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private string GetProperty(string PropertyName,string content)
        {
            // Builds a pattern from the property name followed by a literal "$", capturing
            // everything up to the next "┆" or "}". For example, "Loop" in "{...┆Loop$10┆标题数$20}"
            // yields "10". The name is inserted into the pattern as is, matching ignores case, and
            // only the first occurrence counts.
            Match match = new Regex(PropertyName+"\\$([^┆\\}]*)", RegexOptions.IgnoreCase).Match(content);
            // When nothing matches, the result is an empty string, so a property absent from the
            // label leaves its field empty.
            if (match.Groups.Count == 1)
            {
                return "";
            }
            else
                return match.Groups[1].ToString();
        }
        #endregion 正则解析标签
    }
}
