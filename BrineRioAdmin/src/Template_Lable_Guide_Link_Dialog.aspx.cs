/*
 * Builds the dialog for creating or editing a product label. On first load it fills two repeaters
 * with the file names, minus ".html", found in the selected template's Style/DS and Style/MS
 * folders. On every request it reads the label text passed in the t query value. When that text is
 * present, GetProperty pulls individual settings into public string fields and BindLabelType picks
 * a tab script. When it is absent, only the create-mode title and button text are set.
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
    public class Template_Lable_Guide_Link_Dialog : BrineRio.Web.UI.AdminPage
    {
        protected System.Web.UI.WebControls.Repeater MallsTyleOptions;
        protected System.Web.UI.WebControls.Repeater MallsDataOptions;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Selected template folder name; it is set only inside BindData, so it stays empty on
        /// postbacks.
        /// </summary>
        private string path = string.Empty;
        /// <summary>
        /// Raw label text from the t query value, or empty when absent; Page_Load sets it before
        /// BindShow reads it.
        /// </summary>
        private string txt = string.Empty;


        #region 模板
        /// <summary>
        /// Label settings held as strings; BindShow fills some of them from txt and the rest keep
        /// their empty default.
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



        /// <summary>
        /// IsLogin runs first, then txt is read because BindShow depends on it. The repeaters are
        /// bound only on the first GET and keep their items through view state afterwards, while
        /// BindShow runs on every request.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            IsLogin();
            txt = Request.QueryString["t"] == null ? "" : Request.QueryString["t"];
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

            // Non-empty text means an existing label is being edited, so its settings are parsed
            // out. For example, text containing "Loop$10┆" gives Count "10", and any setting
            // missing from the text comes back as an empty string.
            if (txt != "")
            {
                Count = GetProperty("Loop", txt);
                OutStyle = GetProperty("输出格式", txt);
                LabelCss = GetProperty("标签样式", txt);
                StyleName = GetProperty("引用样式", txt);
                ImgLength = GetProperty("缩略图宽高", txt);
                DateFormat = GetProperty("日期格式", txt);
                TitleName = "商品常规标签编辑修改";
                ButtonValue = "确定修改此标签";
                // LabelType is passed by ref and stays empty when neither keyword occurs.
                BindLabelType(txt, ref LabelType);
            }
            else
            {
                ButtonValue = "确定创建此标签";
                TitleName = "商品常规标签编辑创建";
            }
        }

        /// <summary>
        /// Case-insensitive substring test; readguide is checked first, so text containing both
        /// keywords yields showtab(1).
        /// </summary>
        private void BindLabelType(string txt, ref string LabelType)
        {
            if (txt.ToLower().IndexOf("readguide") != -1)
            {
                LabelType = "showtab(1);";
            }
            else if (txt.ToLower().IndexOf("guidepro") != -1)
            {
                LabelType = "showtab(2);";

            }
        }

        /// <summary>
        /// 绑定标签
        /// </summary>
        private void BindData()
        {
            // Both folder listings below are built relative to this template folder under
            // ../template.
            path = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate();
            // 样式
            DirectoryInfo dir = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Style/DS"));
            DataTable dt = new DataTable("TplTable");
            // If the folder is missing, the table gets no column and no rows, so the repeater
            // binds empty.
            if (dir.Exists == true)
            {
                System.IO.FileSystemInfo[] infos = dir.GetFileSystemInfos();
                dt.Columns.Add("Name", System.Type.GetType("System.String"));


                for (int i = 0; i < infos.Length; i++)
                {
                    // Subdirectories fail the cast and are skipped, so only files are listed.
                    FileInfo fi = infos[i] as FileInfo;
                    if (fi != null)
                    {
                        DataRow dr = dt.NewRow();
                        // Every ".html" occurrence is removed from the name, e.g. "List.html"
                        // becomes "List".
                        dr["Name"] = infos[i].Name.Replace(".html", "");
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            DataView dv = dt.DefaultView;
            MallsTyleOptions.DataSource = dv;
            MallsTyleOptions.DataBind();

            // 数据

            dir = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Style/MS"));
            dt = new DataTable("TplTable");
            if (dir.Exists == true)
            {
                System.IO.FileSystemInfo[] infos = dir.GetFileSystemInfos();
                dt.Columns.Add("Name", System.Type.GetType("System.String"));


                for (int i = 0; i < infos.Length; i++)
                {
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
            dv = dt.DefaultView;
            MallsDataOptions.DataSource = dv;
            MallsDataOptions.DataBind();

        }

        /// <summary>
        /// Finds the first occurrence of the name followed by a literal "$", ignoring case, and
        /// captures everything up to the next ┆ or }. For example, "Loop" against "{Loop$8┆...}"
        /// returns "8", and no match returns an empty string. The name goes into the pattern
        /// unescaped, so it must not contain regex metacharacters.
        /// </summary>
        private string GetProperty(string PropertyName, string content)
        {
            Regex reg = new Regex(PropertyName + @"\$([^┆\}]*)", RegexOptions.IgnoreCase);
            Match match = reg.Match(content);
            if (match.Groups.Count == 1)
            {
                return "";
            }
            else
                return match.Groups[1].ToString();
        }
    }
}
