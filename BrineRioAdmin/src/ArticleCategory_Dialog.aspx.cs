/*
 * Drives an admin dialog for creating or editing an article category list label. On each request
 * it checks the login and takes any existing label text from the "t" query value. On the first
 * load it fills three style repeaters with the template files found under the selected template's
 * Style/AS folder, and fills a category dropdown indented by level. BindShow then reads each
 * setting out of the label text with GetProperty, or applies create-mode defaults when no text was
 * passed, and stores the results in public string fields along with the button and title wording.
 */
namespace BrineRio.Admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Resources;
	using BrineRio.Common;
	using BrineRio.Data;
	using System.Text.RegularExpressions;

	public class Template_Lable_ArticleCategory_Dialog : System.Web.UI.Page, IRequiresSessionState
	{
        protected System.Web.UI.HtmlControls.HtmlHead Head1;

        protected System.Web.UI.WebControls.DropDownList category;
        protected System.Web.UI.WebControls.Repeater MallsTyleOptions;
        protected System.Web.UI.WebControls.Repeater MallsTyleOptions1;
        protected System.Web.UI.WebControls.Repeater MallsTyleOptions2;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Selected template folder name, set by BindData and used only to build the style
        /// directory path.
        /// </summary>
        private string path=string.Empty;

		/// <summary>
		/// Raw label text from the "t" query value; an empty string when absent, which selects
		/// create mode in BindShow.
		/// </summary>
		private string txt=string.Empty;
		/// <summary>
		/// Setting fields filled on every request by BindShow; in create mode only some get
		/// defaults and the rest stay empty.
		/// </summary>
		public string Count=string.Empty;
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
        public string AutoCategory = string.Empty;

		public string ButtonValue=string.Empty;
        public string TitleName = string.Empty;
        public string LabelType = string.Empty;

	    /// <summary>
	    /// Returns the request's profile cast to DefaultProfile; the cast throws if the context
	    /// holds a different profile type.
	    /// </summary>
	    protected new System.Web.Profile.DefaultProfile Profile
	    {
		    get
		    {
		        return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
		    }
	    }
	    protected System.Web.HttpApplication ApplicationInstance
	    {
		    get
		    {
		        return this.Context.ApplicationInstance;
		    }
	    }
        #region page_load事件
		/// <summary>
		/// 页面加载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// The login check runs first on every request, before any query value is read or data
			// is bound.
			new BrineRio.Web.UI.AdminPage().IsLogin();
			//自定义WEB页调用标签
			this.txt=Request.QueryString["t"]==null?"":Request.QueryString["t"];
			// Lists are bound only on the first request, so postbacks keep their items and the
			// chosen category through view state.
			if (!IsPostBack)
			{
                BindData();
			}
            // Runs on postbacks too, because a new page instance is created per request and the
            // public fields would otherwise be empty.
            BindShow();
		}

        #region 生成数据字段
        private void BindShow()
        {
			//返回要修改的标签
			if (this.txt!="")
			{
                // Each lookup reads the value that follows "name$" in the label text; a setting
                // that is missing comes back as an empty string.
                Count = GetProperty("大类调用数量", this.txt);
                OutStyle = GetProperty("输出格式", this.txt);
                LabelCss = GetProperty("标签样式", this.txt);
                StyleName = GetProperty("大类调用样式", this.txt);
                ImgLength = GetProperty("缩略图宽高", this.txt);
                OrderField = GetProperty("排列字段", this.txt);
                OrderDirection = GetProperty("排列方式", this.txt);
                JsViewType = GetProperty("展示效果", this.txt);
                WaitNum = GetProperty("滚动间隔", this.txt);
                HeightNum = GetProperty("滚动高度", this.txt);
                TitleLength = GetProperty("标题数", this.txt);
                CategoryType = GetProperty("分类", this.txt);
                CategoryIndex = GetProperty("分类序列", this.txt);
                TypeIndex = GetProperty("分类类型", this.txt);
                ProductDate = GetProperty("多少天", this.txt);
                StartNum = GetProperty("分类开始序号", this.txt);
                TableWidth = GetProperty("标签宽度", this.txt);
                TableCount = GetProperty("排列列数", this.txt);
                ShortContentLength = GetProperty("简介长度", this.txt);
                DateFormat = GetProperty("日期格式", this.txt);
                WidthNum = GetProperty("滚动宽度", this.txt);
                Marquee = GetProperty("滚动方向", this.txt);
                MarqueeSpeed = GetProperty("滚动速度", this.txt);
                MarqueeHeight = GetProperty("JS滚动高度", this.txt);
                IsNewWindow = GetProperty("打开窗口", this.txt);
                PageSyle = GetProperty("分页样式", this.txt);
                AutoCategory = GetProperty("自适应", this.txt);

                this.ButtonValue = "确定修改此标签";
                this.TitleName = "分类列表标签编辑修改";
					
				if (this.txt.ToLower().IndexOf("readarticlecate") != -1)
				{
                    LabelType = "showHiddenField(1);";
				}
				else
				{
                    LabelType = "showHiddenField(1);";
				}
			}
			else
			{ 
				//标签默认值
				Count="10";
                // Create-mode defaults; settings not listed here, such as OrderField or Marquee,
                // stay empty.
                OutStyle = "out_Table";
                LabelCss = "classname";
                ImgLength = "90*90";
                JsViewType = "";
                TitleLength = "30";
                TableWidth = "100%";
                TypeIndex = "1";
                TableCount = "2";
                IsNewWindow = "1";

                this.ButtonValue="确定创建此标签";
                this.TitleName="分类列表标签创建";
			}
        }
        #endregion

        #region BindData
        private void BindData()
        {
            path = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate(); 

            // The path is relative to the page's folder, so a selected template "blue" maps to
            // ../template/blue/Style/AS.
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Style/AS"));
            System.Data.DataTable dt = new DataTable("TplTable");
            // When the folder is missing, the table gets no column and no rows, so all three
            // repeaters bind to an empty view.
            if (dir.Exists)
            {
                System.IO.FileSystemInfo[] FileAndDir = dir.GetFileSystemInfos();
                dt.Columns.Add("Name", typeof(string));
                for (int i = 0; i < FileAndDir.Length; i++)
                {
                    // Subfolders are skipped; only files become options.
                    if (FileAndDir[i] is System.IO.FileInfo)	// 如果是文件
                    {
                        DataRow dr = dt.NewRow();
                        // Replace removes every ".html" in the name, not only a trailing one, so
                        // "list.html" becomes "list"; other extensions are kept as they are.
                        dr["Name"] = FileAndDir[i].Name.Replace(".html", "");
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            // The same view feeds all three repeaters, so they show identical option lists.
            DataView dataView = dt.DefaultView;
            MallsTyleOptions.DataSource = dataView;
            MallsTyleOptions.DataBind();

            MallsTyleOptions1.DataSource = dataView;
            MallsTyleOptions1.DataBind();

            MallsTyleOptions2.DataSource = dataView;
            MallsTyleOptions2.DataBind();

            dt = DatabaseProvider.GetInstance().GetArticleCategoryAll(-1);
            dt = utils.OrderData(dt, false, false);
            category.DataSource = dt;
            category.DataTextField = "name";
            category.DataValueField = "id";
            category.DataBind();
            // Relies on DataBind creating one item per row in row order, so item i matches
            // dt.Rows[i]; int.Parse throws if a level is not numeric.
            for (int i = 0; i < category.Items.Count; i++)
            {
                if (int.Parse(dt.Rows[i]["level"].ToString()) > 1)
                {
                    // Adds level minus one "┉" marks, and the "┝" below is prepended after them,
                    // so level 3 gives "┝┉┉Name", level 1 gives "┝Name" and level 0 stays "Name".
                    for (int j = 1; j < int.Parse(dt.Rows[i]["level"].ToString()); j++)
                    {
                        category.Items[i].Text = "┉" + category.Items[i].Text;
                    }
                }

                if (int.Parse(dt.Rows[i]["level"].ToString()) > 0)
                {
                    category.Items[i].Text = "┝" + category.Items[i].Text;
                }
            }
        }
        #endregion
        /// <summary>
        /// Pulls one setting from the label text: the pattern matches the name and a literal "$",
        /// then captures everything up to the next "┆" or "}", or to the end. For
        /// "大类调用数量$10┆输出格式$out_Table}" and the name "输出格式" it returns "out_Table". Only the first
        /// occurrence counts. The name is used unescaped and unanchored, so it also matches where
        /// it ends a longer name, such as "滚动高度" inside "JS滚动高度".
        /// </summary>
        private string GetProperty(string PropertyName, string content)
        {

            System.Text.RegularExpressions.Regex property = new System.Text.RegularExpressions.Regex(PropertyName + "\\$([^┆\\}]*)", RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Match m = property.Match(content);
            // A failed match has only the whole-match group, so an absent setting returns an empty
            // string; a setting with nothing after "$" also gives an empty string.
            if (m.Groups.Count == 1)
            {
                return "";
            }
            else
            {
                return m.Groups[1].ToString();
            }
        }
        #endregion

	}
}
