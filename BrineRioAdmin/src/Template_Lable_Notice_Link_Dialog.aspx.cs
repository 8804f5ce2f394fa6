/*
 * Builds an admin dialog for creating or editing a general notice label. Page_Load runs the admin
 * login check, reads the label text from the "t" query string, builds the style-file list on the
 * first request only, and calls BindShow on every request. BindShow either parses each setting out
 * of that text with GetProperty or sets only the title and button text for a new label. BindData
 * lists the files in the selected template's Style/NS folder and binds the same list to two
 * repeaters.
 */
using System;
using System.Net.Mail;
using System.Data;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using System.Text.RegularExpressions;
using System.IO;

namespace BrineRio.Admin
{
    public class Template_Lable_Notice_Link_Dialog : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Repeater MallsTyleOptions;
        protected System.Web.UI.WebControls.Repeater MallsDataOptions;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// path is set only in BindData; txt keeps the "t" parameter, or an empty string when it is
        /// absent.
        /// </summary>
        private string path = string.Empty;
        private string txt = string.Empty;
        #region 模板
        /// <summary>
        /// These string fields are filled by BindShow on each request; in the create branch all of
        /// them except ButtonValue and TitleName stay empty.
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

        protected void Page_Load(object sender, System.EventArgs e)
        {
            new BrineRio.Web.UI.AdminPage().IsLogin();
            // A missing "t" parameter becomes an empty string, which selects the create branch in
            // BindShow.
            txt = Request.QueryString["t"] == null ? "" : Request.QueryString["t"];
            // The folder scan runs only on the first request; BindShow runs on postbacks as well.
            if (!IsPostBack)
            {
                BindData();
            }
            BindShow();
        }

        /// <summary>
        /// 绑定展示
        /// </summary>
        private void BindShow()
        {

            if (txt != "")
            {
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
                // The "$" in GetProperty's pattern keeps "分类" from matching the "分类序列" entry.
                CategoryType = GetProperty("分类", txt);
                CategoryIndex = GetProperty("分类序列", txt);
                TypeIndex = GetProperty("公告类型", txt);
                ProductDate = GetProperty("多少天", txt);
                StartNum = GetProperty("公告开始序号", txt);
                TableWidth = GetProperty("标签宽度", txt);
                TableCount = GetProperty("排列列数", txt);
                ShortContentLength = GetProperty("简介长度", txt);
                DateFormat = GetProperty("日期格式", txt);
                WidthNum = GetProperty("滚动宽度", txt);
                Marquee = GetProperty("滚动方向", txt);
                MarqueeSpeed = GetProperty("滚动速度", txt);
                // Reads the same "滚动高度" setting as HeightNum, so both fields always hold one
                // value.
                MarqueeHeight = GetProperty("滚动高度", txt);
                IsNewWindow = GetProperty("打开窗口", txt);
                PageSyle = GetProperty("分页样式", txt);
                TitleName = "公告常规标签编辑修改";
                ButtonValue = "确定修改此标签";
            }
            else
            {
                // No defaults are assigned for a new label, so every setting field is left empty.
                ButtonValue = "确定创建此标签";
                TitleName = "公告常规标签编辑创建";
            }
        }

        /// <summary>
        /// 绑定标签
        /// </summary>
        private void BindData()
        {
            path = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate();
            // 样式

            DirectoryInfo dir = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Style/NS"));
            DataTable dt = new DataTable("TplTable");
            if (dir.Exists == true)
            {
                System.IO.FileSystemInfo[] infos = dir.GetFileSystemInfos();
                dt.Columns.Add("Name", System.Type.GetType("System.String"));


                for (int i = 0; i < infos.Length; i++)
                {
                    // Entries that are not files, such as subdirectories, cast to null and are
                    // skipped; ".html" is stripped from the names that remain.
                    FileInfo fi = infos[i] as FileInfo;
                    if (fi != null)
                    {
                        DataRow dr = dt.NewRow();
                        dr["Name"] = infos[i].Name.Replace(".html", "");
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            // The same view feeds both MallsTyleOptions and MallsDataOptions, so both list the
            // same names. If the folder is missing, both bind to an empty table.
            DataView dv = dt.DefaultView;

            MallsTyleOptions.DataSource = dv;
            MallsTyleOptions.DataBind();
            MallsDataOptions.DataSource = dv;
            MallsDataOptions.DataBind();


        }

        /// <summary>
        /// Captures the text after "PropertyName$" up to the next "┆" or "}", ignoring case. For
        /// example, "打开窗口$1┆" gives "1". Only the first occurrence is used.
        /// </summary>
        private string GetProperty(string PropertyName, string content)
        {
            Regex reg = new Regex(PropertyName + @"\$([^┆\}]*)", RegexOptions.IgnoreCase);
            Match match = reg.Match(content);
            // An unmatched name is treated as an empty setting instead of reading the capture
            // group.
            if (match.Groups.Count == 1)
            {
                return "";
            }
            else
                return match.Groups[1].ToString();
        }
    }
}
