/*
 * Serves the brand label dialog. On first load it lists the HTML file names in the selected
 * template's Style/YS folder for the MallsTyleOptions repeater. On every request it sets the title
 * and button captions, depending on whether label text came in the "t" query value. Page_Load
 * calls IsLogin first, then BindData only when the request is not a postback, then BindShow.
 */
using System;

using System.Xml.XPath;
using System.Security.Cryptography;
using System.IO;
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
    public partial class Template_Lable_Brand_Link_Dialog : AdminPage, IRequiresSessionState
    {
        protected HtmlHead Head1;
        protected Repeater MallsTyleOptions;
        protected HtmlForm form1;

        string path = string.Empty;
        string txt = string.Empty; //只读标签内容

        public string TitleName = string.Empty;
        public string ButtonValue = string.Empty;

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
            IsLogin();
            // A missing "t" becomes an empty string, so BindShow needs only one test against "".
            // Any non-empty value selects edit mode.
            txt = Request.QueryString["t"] == null ? "" : Request.QueryString["t"];

            if (!IsPostBack)
            { BindData(); }

            // BindShow also runs on postbacks, because TitleName and ButtonValue are instance
            // fields that start empty in each new page object.
            BindShow();
        }

        private void BindShow()
        {
            if (txt != "")
            {
                TitleName = "品牌常规标签编辑修改";
                ButtonValue = "确定修改此标签";
            }
            else
            {
                ButtonValue = "确定创建此标签";
                TitleName = "品牌常规标签编辑创建";
            }

        }


        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            path = DatabaseProvider.GetInstance().GetSelectedTemplate();
            DirectoryInfo dirInfo = new DirectoryInfo(Server.MapPath("../template/" + path + "/Style/YS"));
            DataTable datatable = new DataTable("TplTable");
            // If the folder does not exist, the table gets no column and no row, and the repeater
            // binds to an empty view.
            if (dirInfo.Exists)
            {
                System.IO.FileSystemInfo[] fileSys = dirInfo.GetFileSystemInfos();
                datatable.Columns.Add("Name", typeof(string));

                for (int i = 0; i < fileSys.Length; i++)
                {
                    // GetFileSystemInfos also returns subfolders, and this test keeps plain files
                    // only.
                    if (fileSys[i] as FileInfo != null)
                    {
                        DataRow row = datatable.NewRow();
                        // Replace strips every ".html" in the name, so "list.html" gives "list",
                        // while "list.htm" keeps its extension.
                        row["Name"] = fileSys[i].Name.Replace(".html", "");
                        datatable.Rows.Add(row);
                        datatable.AcceptChanges();
                    }
                }
            }
            DataView dataView = datatable.DefaultView;

            MallsTyleOptions.DataSource = dataView;
            MallsTyleOptions.DataBind();
        }
        #endregion 绑定数据
    }
}
