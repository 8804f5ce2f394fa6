/*
 * Code-behind of the page-template manager. It lists the HTML page files in a template's Page
 * folder in a grid, lets the user switch templates through ddlCategory, and deletes or opens the
 * selected files. The template folder chosen in the database is read on every request into path.
 * BindData lists that template on the first request and after a delete, while btnSearch_Click
 * lists whichever template is picked in the drop-down. Each row's display name comes from
 * GetPageName, which looks the file name up in config/PageRole.xml, and selected rows arrive as
 * comma-separated file names in the CheckedIDS hidden field.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace BrineRio.Admin
{
    public partial class Template_Page_Manage : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Set on every request, including postbacks, so btnDel_Click1 can fall back to it when no
        /// template is selected.
        /// </summary>
        public string path = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            path = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate();
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            System.Data.DataView dv;
            dv = BrineRio.Data.DatabaseProvider.GetInstance().GetTemplateAll().DefaultView;
            // Fills ddlCategory from the template list, using its Name and Path columns.
            BrineRio.Common.utils.BindSelect(ddlCategory, dv, Resources.Resource.PleaseSelect, "", "Name", "Path",path);

            var di = new DirectoryInfo(Server.MapPath("../template/" + path + "/Page"));

            var dt = new System.Data.DataTable("TplTable");
            // Columns, rows, the sort and the name filter are set up only when the folder exists.
            if (di.Exists)
            {
                var TplFiles = di.GetFileSystemInfos();
                dt.Columns.Add("Name", typeof (String));
                dt.Columns.Add("PageName", typeof (String));
                dt.Columns.Add("Size", typeof (String));
                dt.Columns.Add("ModifyDate", typeof (String));
                for (int i = 0; i < TplFiles.Length; i++)
                {
                    var file = TplFiles[i] as FileInfo;
                    if (file != null)
                    {
                        // Case-insensitive test for ".html" anywhere in the name, so "a.HTML" and
                        // "a.html.bak" both pass.
                        if (file.Name.ToLower().IndexOf(".html") != -1)
                        {
                            System.Data.DataRow _dr = dt.NewRow();
                            _dr["Name"] = TplFiles[i].Name.Replace(".html", "");
                            // Looks the name up in PageRole.xml; names not found there get the
                            // custom-page label.
                            _dr["PageName"] = this.GetPageName(_dr["Name"].ToString());
                            // Integer division into KB: 1500 bytes shows "1 KB", and anything
                            // under 1024 bytes shows "0 KB".
                            _dr["Size"] = file.Length/1024 + " KB";
                            _dr["ModifyDate"] = TplFiles[i].LastWriteTime;
                            dt.Rows.Add(_dr);
                            dt.AcceptChanges();
                        }
                    }
                }

                dv = dt.DefaultView;
                // ModifyDate is a String column, so this orders rows by the text of the date.
                dv.Sort = " ModifyDate DESC";

                // Single quotes are doubled so the text stays inside the LIKE literal; for example
                // o'k becomes '%o''k%'.
                if (txtName.Text.Trim() != "") dv.RowFilter = " Name LIKE '%" + txtName.Text.Trim().Replace("'", "''") + "%'";
            }
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        /// <summary>
        /// Reloads PageRole.xml on every call, once per listed file. The second top-level node is
        /// taken as the root. For each of its children, the second element holds a file name and
        /// the first element holds the display name.
        /// </summary>
        private string GetPageName(string name)
        {
            var xd = new XmlDocument();
            xd.Load(Server.MapPath("../config/PageRole.xml"));
            XmlNode xn = xd.ChildNodes[1];
            for (var i = 0; i < xn.ChildNodes.Count; i++)
            {
                if (name == xn.ChildNodes[i].ChildNodes[1].InnerText)
                {
                    return xn.ChildNodes[i].ChildNodes[0].InnerText;
                }
            }
            // Fallback for pages with no entry in PageRole.xml.
            return "自定义页面 (" + name + ")";
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Checks the displayed text of the selection for the placeholder and stops before any
            // listing.
            if (ddlCategory.SelectedItem.Text == "请选择")
            {
                BrineRio.Common.utils.JsAlert("请选择特定风格！");
                return;
            }
            btnAdd.Enabled = true;
            string tplPath = ddlCategory.SelectedValue;

            DirectoryInfo k = new DirectoryInfo(Server.MapPath("../template/" + tplPath + "/Page"));

            DataTable dt = new DataTable("TplTable");
            if (k.Exists)
            {
                FileSystemInfo[] TplFiles = k.GetFileSystemInfos();
                dt.Columns.Add("Name", typeof(String));
                dt.Columns.Add("PageName", typeof(String));
                dt.Columns.Add("Size", typeof(String));
                dt.Columns.Add("ModifyDate", typeof(String));
                // Unlike BindData, every file is listed whatever its extension, and Size holds the
                // raw byte count.
                for (int i = 0; i < TplFiles.Length; i++)
                {
                    FileInfo file = TplFiles[i] as FileInfo;
                    if (file != null)
                    {
                        DataRow _dr = dt.NewRow();
                        _dr["Name"] = TplFiles[i].Name.Replace(".html", "");
                        _dr["PageName"] = this.GetPageName(_dr["Name"].ToString());
                        _dr["Size"] = file.Length;
                        _dr["ModifyDate"] = TplFiles[i].LastWriteTime;
                        dt.Rows.Add(_dr);
                        dt.AcceptChanges();
                    }
                }
            }

            DataView dv;
            dv = dt.DefaultView;
            dv.Sort = " ModifyDate DESC";

            if (txtName.Text.Trim() != "") dv.RowFilter = " Name LIKE '%" + txtName.Text.Trim().Replace("'", "''") + "%'";

            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Opens the editor for a new page in the chosen template, passing its folder and its
            // display name.
            Response.Redirect("Template_Page_Operate.aspx?path=" + this.ddlCategory.SelectedValue + "&name=" + this.ddlCategory.SelectedItem.Text);
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Also passes the checked file name(s) from CheckedIDS as the id.
            Response.Redirect("Template_Page_Operate.aspx?path=" + this.ddlCategory.SelectedValue + "&name=" + this.ddlCategory.SelectedItem.Text + "&id=" + this.CheckedIDS.Value);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            string checkIDS = this.CheckedIDS.Value;
            string filepath = string.Empty;
            if (File.Exists(filepath))
            {
                File.Delete(filepath);
            }

        }

        /// <summary>
        /// Deletes each checked page file. The template comes from the drop-down, or from path when
        /// nothing is selected. Each id becomes &lt;id&gt;.html inside that template's Page folder.
        /// </summary>
        protected void btnDel_Click1(object sender, EventArgs e)
        {
            string checkIDS = this.CheckedIDS.Value;
            string[] idss = checkIDS.Split(',');
            string tplPath = string.IsNullOrEmpty(ddlCategory.SelectedValue) ? path : ddlCategory.SelectedValue;
            var DI = new DirectoryInfo(Server.MapPath("../template/" + tplPath + "/Page"));
            if (DI.Exists)
            {
                string delError = string.Empty;
                foreach (string id in idss)
                {
                    string fname = id + ".html";
                    var DelFile = new FileInfo(Server.MapPath("../template/" + tplPath + "/Page/" + fname));
                    // Ids that resolve outside the Page folder, such as "../x", are skipped
                    // silently.
                    if (!IsInsideFolder(DI.FullName, DelFile.FullName))
                    {
                        continue;
                    }
                    if (DelFile.Exists)
                    {
                        try
                        {
                            DelFile.Delete();
                        }
                        catch
                        {
                            // Only one message is kept, so several failures still show a single
                            // alert after the loop.
                            delError = "您没有对文件删除的权限！";
                        }
                    }
                }
                if (!string.IsNullOrEmpty(delError))
                {
                    BrineRio.Common.utils.JsAlert(delError);
                }
            }
            // Relists the files of path, the template chosen in the database.
            BindData();
        }

        /// <summary>
        /// Appending one separator after trimming makes "C:\t\Page\" the prefix. "C:\t\Page\a.html"
        /// passes, while "C:\t\PageX\a.html" and the folder itself fail. The comparison ignores
        /// case.
        /// </summary>
        private static bool IsInsideFolder(string folderPath, string filePath)
        {
            string root = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filePath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
