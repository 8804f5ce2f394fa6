/*
 * Lists the stylesheet files in a site template's CSS folder in an admin grid, and lets the user
 * search them, delete them by name or jump to the stylesheet edit page. Page_Load runs first on
 * every request and sets the shared path field to the template stored as selected in the database.
 * BindData and btnSearch_Click then list a folder's files in a DataTable, apply an optional name
 * filter from txtName and bind the result to GridViewShow. The add and edit buttons redirect with
 * the dropdown's template, and delete removes the files named in CheckedIDS before rebinding.
 */
namespace BrineRio.Admin
{
    using System;
    using System.IO;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Xml;
    using BrineRio.Common;
    using BrineRio.Entity;
    using BrineRio.Config;
    using BrineRio.Config.Provider;
    using Resources;
    using BrineRio.Data;

    public class Template_Css_Manage : BrineRio.Web.UI.AdminPage, IRequiresSessionState
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected ManageHeader ManageHeader1;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.Label lblCategory;
        protected System.Web.UI.WebControls.DropDownList ddlCategory;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.LinkButton btnAdd;
        protected System.Web.UI.WebControls.LinkButton btnEdit;
        protected System.Web.UI.WebControls.LinkButton btnDel;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Folder name of the selected template; set on every request in Page_Load, before any
        /// click handler reads it.
        /// </summary>
        private string path = string.Empty;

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
        #region Page_Load
        /// <summary>
        /// path is read on postbacks too, because btnDel_Click and BindData depend on it; the grid
        /// is rebound here only on the first request, so postbacks keep the grid until a handler
        /// rebinds it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            path = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate(); 
            if (!IsPostBack)
            {
                BindData();
            }
        }

        #region 取列表
        /// <summary>
        /// Lists the template saved as selected (path), not the dropdown's current choice; the
        /// dropdown is given the template list with its Name and Path columns, and path as the
        /// current value.
        /// </summary>
        private void BindData()
        {
            DataView dataView = DatabaseProvider.GetInstance().GetTemplateAll().DefaultView;
            utils.BindSelect(ddlCategory, dataView, Resources.Resource.PleaseSelect, "", "Name", "Path", path);

            DirectoryInfo dir = new DirectoryInfo(Server.MapPath("../template/" + path + "/CSS"));
            DataTable dt = new DataTable("TplTable");

            // If the folder is missing, the table gets no columns or rows and the grid binds to an
            // empty view.
            if (dir.Exists)
            {
                FileSystemInfo[] FileAndDir = dir.GetFileSystemInfos();
                dt.Columns.Add("Name", typeof(string));
                dt.Columns.Add("Size", typeof(string));
                dt.Columns.Add("ModifyDate", typeof(string));

                for (int i = 0; i < FileAndDir.Length; i++)
                {
                    if (FileAndDir[i] is System.IO.FileInfo)
                    {
                        System.IO.FileInfo fileInfo = FileAndDir[i] as System.IO.FileInfo;
                        // Matches ".css" anywhere in the lowercased name, then strips it, so
                        // "Main.CSS" lists as "main" and "a.css.bak" lists as "a.bak".
                        if (fileInfo.Name.ToLower().IndexOf(".css") != -1)
                        {
                            DataRow dr = dt.NewRow();
                            dr["Name"] = FileAndDir[i].Name.ToLower().Replace(".css", "");
                            // Integer division rounds down, so a 1500-byte file shows "1 KB" and
                            // any file under 1024 bytes shows "0 KB".
                            dr["Size"] = (fileInfo.Length / 1024) + " KB";
                            dr["ModifyDate"] = FileAndDir[i].LastWriteTime;
                            dt.Rows.Add(dr);
                            dt.AcceptChanges();
                        }
                    }
                }
            }
            dataView = dt.DefaultView;
            // Doubling single quotes keeps the text inside the filter's string literal, e.g. "o'k"
            // becomes "o''k"; the % on both sides makes it a substring match.
            if (txtName.Text.Trim() != "")
                dataView.RowFilter = " Name LIKE '%" + txtName.Text.Trim().Replace("'", "''") + "%'";

            GridViewShow.DataSource = dataView;
            GridViewShow.DataBind();
        }

        #endregion

        #region 获取页面名称
        /// <summary>
        /// Looks up a display name for a page in PageRole.xml: it takes the document's second child
        /// node, compares each entry's second child text with name and returns that entry's first
        /// child text.
        /// </summary>
        private string GetPageName(string name)
        {
            System.Xml.XmlDocument mydoc = new XmlDocument();
            mydoc.XmlResolver = null;
            mydoc.Load(Server.MapPath("../Template/PageRole.xml"));
            XmlNode root = mydoc.ChildNodes[1];
            for (int i = 0; i < root.ChildNodes.Count; i++)
            {
                if (name == root.ChildNodes[i].ChildNodes[1].InnerText)
                    return root.ChildNodes[i].ChildNodes[0].InnerText;
            }
            // With no matching entry, a "custom page" label holding the raw name is returned.
            return "自定义页面 (" + name + ")";
        }
        #endregion 
        #region 搜索功能
        /// <summary>
        /// Unlike BindData, this uses the dropdown's selection, lists every file in the folder
        /// whatever its extension, and shows Size as a raw byte count; an empty value means the
        /// placeholder item is chosen.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            btnAdd.Enabled = true;
            string templatePath = ddlCategory.SelectedValue;
            if (ddlCategory.SelectedValue == "")
            {
                utils.JsAlert("请选择所在模板！");
            }
            else
            {
                DirectoryInfo dir = new DirectoryInfo(Server.MapPath("../template/" + templatePath + "/CSS"));
                DataTable dt = new DataTable("TplTable");
                if (dir.Exists)
                {
                    FileSystemInfo[] FileAndDir = dir.GetFileSystemInfos();
                    dt.Columns.Add("Name", typeof(string));
                    dt.Columns.Add("Size", typeof(string));
                    dt.Columns.Add("ModifyDate", typeof(string));

                    for (int i = 0; i < FileAndDir.Length; i++)
                    {
                        if (FileAndDir[i] is System.IO.FileInfo)
                        {
                            System.IO.FileInfo fileInfo = FileAndDir[i] as System.IO.FileInfo;
                            DataRow dr = dt.NewRow();
                            // Replace is case-sensitive and names are not lowercased here, so
                            // "A.CSS" stays "A.CSS".
                            dr["Name"] = FileAndDir[i].Name.Replace(".css", "");
                            dr["Size"] = fileInfo.Length;
                            dr["ModifyDate"] = FileAndDir[i].LastWriteTime;
                            dt.Rows.Add(dr);
                            dt.AcceptChanges();
                        }
                    }
                }
                DataView dataView = dt.DefaultView;
                if (txtName.Text.Trim() != "")
                    dataView.RowFilter = " Name LIKE '%" + txtName.Text.Trim().Replace("'", "''") + "%'";

                GridViewShow.DataSource = dataView;
                GridViewShow.DataBind();
            }
       }
        #endregion 
        #region 添加功能
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Passes the dropdown's template path value and its display text to the operate page.
            Response.Redirect("Template_Css_Operate.aspx?path=" + ddlCategory.SelectedValue + "&name=" + ddlCategory.SelectedItem.Text);
        }
        #endregion
        #region 修改功能
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The raw CheckedIDS value is passed as id, so with several rows checked it holds the
            // comma-separated list.
            Response.Redirect("Template_Css_Operate.aspx?path=" + ddlCategory.SelectedValue + "&name=" + ddlCategory.SelectedItem.Text + "&id=" + CheckedIDS.Value);
        }
        #endregion
        #region 删除前台样式表数据
        protected void btnDel_Click(object sender, EventArgs e)
        {
            // Each entry is a file name without its .css suffix, as the grid shows it.
            string ids = CheckedIDS.Value; //页面选择要删除的档案编号
            string[] names = ids.Split(',');
            // Falls back to the saved template when the dropdown is on the placeholder.
            string templatePath = ddlCategory.SelectedValue != "" ? ddlCategory.SelectedValue : path;
            DirectoryInfo dir = new DirectoryInfo(Server.MapPath("../template/" + templatePath + "/Css"));
            if (dir.Exists)
            {
                string err = string.Empty;
                foreach (string name in names)
                {
                    string fileName = name + ".css";
                    FileInfo fileInfo = new FileInfo(Server.MapPath("../template/" + templatePath + "/Css/" + fileName));
                    // Missing files are skipped without notice; a failed delete sets err and the
                    // loop goes on, so several failures give one alert.
                    if (fileInfo.Exists)
                    {
                        // 删除文件
                        try
                        {
                            fileInfo.Delete();
                        }
                        catch
                        {
                            err = "您没有对文件删除的权限！";
                        }
                    }
                }
                if (!string.IsNullOrEmpty(err))
                {
                    utils.JsAlert(err);
                }
            }

            // Rebinds from path, so after a delete the grid shows the saved template even if
            // another was searched.
            BindData();
        }
        #endregion
        #endregion

    }
}
