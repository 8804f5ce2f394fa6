/*
 * Code-behind of the style-template manager. It lists the files in each category subfolder of a
 * template's Style folder, filters them by name and category, and deletes or opens the selected
 * ones. BindData uses the template chosen in the database (path) and preselects the category held
 * in folder. btnSearch_Click instead uses the template and category picked in the two drop-downs.
 * Grid rows are identified as "folder|name" pairs in the CheckedIDS hidden field, which
 * btnEdit_Click and btnDel_Click split apart, and IsInsideFolder confines deletions to the Style
 * folder.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Resources;
using System.IO;

namespace BrineRio.Admin
{
    public partial class Template_Style_Manage : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Folder name of the template chosen in the database, read on every request.
        /// </summary>
        string path = string.Empty;
        /// <summary>
        /// Category code to preselect in ddlStyleCategory. It is taken from the "folder" query
        /// string on the first request and from the current selection after a delete.
        /// </summary>
        string folder = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            path = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate();
            if (!IsPostBack)
            {
                folder = Request.QueryString["folder"] == null ? "" : Request.QueryString["folder"];
                BindData();
            }
        }

        private void BindData()
        {
            DirectoryInfo k = new DirectoryInfo(Server.MapPath("../template/" + path +
                                       "/Style"));

            // Size and ModifyDate are typed columns, so the sort below orders dates by time rather
            // than by text.
            DataTable dt = new DataTable("TplTable");
            dt.Columns.Add("Name", typeof(String));
            dt.Columns.Add("Size", typeof(int));
            dt.Columns.Add("Folder", typeof(String));
            dt.Columns.Add("ModifyDate", typeof(DateTime));
            if (k.Exists)
            {
                // Only files one level down, inside each category folder, are listed; files lying
                // directly in Style are not.
                DirectoryInfo[] Styledir = k.GetDirectories();

                for (int j = 0; j < Styledir.Length; j++)
                {
                    if ((Styledir[j].Attributes & FileAttributes.ReparsePoint) != 0) continue;   //大小写不同的同名连接（如 PUB -> pub）只列一次
                    FileSystemInfo[] TplFiles = Styledir[j].GetFileSystemInfos();
                    for (int i = 0; i < TplFiles.Length; i++)
                    {
                        FileInfo file = TplFiles[i] as FileInfo;
                        if (file != null)
                        {
                            DataRow _dr = dt.NewRow();
                            _dr["Name"] = TplFiles[i].Name.Replace(".html", "");
                            _dr["Size"] = file.Length;
                            // Records which category folder the file came from.
                            _dr["Folder"] = Styledir[j].Name;
                            _dr["ModifyDate"] = TplFiles[i].LastWriteTime;
                            dt.Rows.Add(_dr);
                            dt.AcceptChanges();
                        }
                    }
                }
            }

            DataView dv;
            dv = dt.DefaultView;
            dv.Sort = " ModifyDate DESC";

            // Quotes are doubled so the typed text stays inside the LIKE literal.
            if (txtName.Text.Trim() != "") dv.RowFilter = " Name LIKE '%" + txtName.Text.Trim().Replace("'", "''") + "%'";

            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
            // The view variable is reused for the template list once the grid is bound.
            dv = BrineRio.Data.DatabaseProvider.GetInstance().GetTemplateAll().DefaultView;
            BrineRio.Common.utils.BindSelect(ddlCategory, dv, Resource.PleaseSelect, "", "Name", "Path", path);
            FormatStyleCategory();
        }

        /// <summary>
        /// Rebuilds the fixed category list on each call and selects the entry whose code equals
        /// folder, ignoring case. With folder empty, the first entry matches because its value is
        /// also empty. A code not in the list leaves the default selection.
        /// </summary>
        private void FormatStyleCategory()
        {
            ddlStyleCategory.Items.Clear();
            ddlStyleCategory.Items.Add(new ListItem("全部样式", ""));
            ddlStyleCategory.Items.Add(new ListItem("商品样式 - MS", "MS"));
            ddlStyleCategory.Items.Add(new ListItem("文章样式 - AS", "AS"));
            ddlStyleCategory.Items.Add(new ListItem("公告样式 - NS", "NS"));
            ddlStyleCategory.Items.Add(new ListItem("品牌样式 - BS", "BS"));
            ddlStyleCategory.Items.Add(new ListItem("导购样式 - DS", "DS"));
            ddlStyleCategory.Items.Add(new ListItem("礼品样式 - LS", "LS"));
            ddlStyleCategory.Items.Add(new ListItem("团购样式 - GS", "GS"));
            ddlStyleCategory.Items.Add(new ListItem("夺宝奇兵样式 - SS", "SS"));
            ddlStyleCategory.Items.Add(new ListItem("活动样式 - HS", "HS"));
            ddlStyleCategory.Items.Add(new ListItem("留言样式 - FS", "FS"));
            ddlStyleCategory.Items.Add(new ListItem("优惠卷样式 - YS", "YS"));
            ddlStyleCategory.Items.Add(new ListItem("综合类样式 - PUB", "PUB"));
            for (int i = 0; i < ddlStyleCategory.Items.Count; i++)
            {
                if (ddlStyleCategory.Items[i].Value.ToLower() == this.folder.ToLower())
                {
                    ddlStyleCategory.Items[i].Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Lists files of the template and category selected in the drop-downs, rather than path
        /// and folder.
        /// </summary>
        protected  void btnSearch_Click(object sender, EventArgs e)
        {
            btnAdd.Enabled = true;
            string tplPath = ddlCategory.SelectedValue;

            DirectoryInfo k = new DirectoryInfo(Server.MapPath("../template/" + tplPath + "/Style"));

            DataTable dt = new DataTable("TplTable");
            dt.Columns.Add("Name", typeof(String));
            dt.Columns.Add("Size", typeof(int));
            dt.Columns.Add("Folder", typeof(String));
            dt.Columns.Add("ModifyDate", typeof(DateTime));
            // A chosen category lists only that folder, with no reparse-point check, and tags
            // every row with the selected code.
            if (ddlStyleCategory.SelectedValue != "")
            {
                k = new DirectoryInfo(Server.MapPath("../template/" + tplPath + "/Style/" + ddlStyleCategory.SelectedValue));
                if (k.Exists)
                {
                    FileSystemInfo[] TplFiles = k.GetFileSystemInfos();
                    for (int i = 0; i < TplFiles.Length; i++)
                    {
                        FileInfo file = TplFiles[i] as FileInfo;
                        if (file != null)
                        {
                            DataRow _dr = dt.NewRow();
                            _dr["Name"] = TplFiles[i].Name.Replace(".html", "");
                            _dr["Size"] = file.Length;
                            _dr["Folder"] = ddlStyleCategory.SelectedValue;
                            _dr["ModifyDate"] = TplFiles[i].LastWriteTime;
                            dt.Rows.Add(_dr);
                            dt.AcceptChanges();
                        }
                    }
                }
            }
            else
            {
                // No category chosen: walk every subfolder exactly as BindData does.
                if (k.Exists)
                {
                    DirectoryInfo[] Styledir = k.GetDirectories();

                    for (int j = 0; j < Styledir.Length; j++)
                    {
                        if ((Styledir[j].Attributes & FileAttributes.ReparsePoint) != 0) continue;   //大小写不同的同名连接（如 PUB -> pub）只列一次
                        FileSystemInfo[] TplFiles = Styledir[j].GetFileSystemInfos();
                        for (int i = 0; i < TplFiles.Length; i++)
                        {
                            FileInfo file = TplFiles[i] as FileInfo;
                            if (file != null)
                            {
                                DataRow _dr = dt.NewRow();
                                _dr["Name"] = TplFiles[i].Name.Replace(".html", "");
                                _dr["Size"] = file.Length;
                                _dr["Folder"] = Styledir[j].Name;
                                _dr["ModifyDate"] = TplFiles[i].LastWriteTime;
                                dt.Rows.Add(_dr);
                                dt.AcceptChanges();
                            }
                        }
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

            // Passes the selected category, the template folder and the template's display name to
            // the editor.
            Response.Redirect("Template_Style_Operate.aspx?folder=" + ddlStyleCategory.SelectedValue + "&path=" + ddlCategory.SelectedValue + "&name=" + ddlCategory.SelectedItem.Text);
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            string checkIDS = this.CheckedIDS.Value;
            // The id is expected as "folder|name"; for example "MS|list" opens folder MS with name
            // and id both "list".
            string[] arr = checkIDS.Split('|');
            Response.Redirect("Template_Style_Operate.aspx?folder=" + arr[0] + "&path=" + ddlCategory.SelectedValue + "&name=" + arr[1] + "&id=" + arr[1]);
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            string checkIDS = this.CheckedIDS.Value;
            // Each comma-separated entry is a "folder|name" pair.
            string[] idss = checkIDS.Split(',');
            string tplPath = ddlCategory.SelectedValue;
            // Root against which every target path is checked.
            string styleRoot = Server.MapPath("../Template/" + tplPath + "/style");
            for (int i = 0; i < idss.Length; i++)
            {
                string[] idt = idss[i].Split('|');
                string target = Server.MapPath("../Template/" + tplPath + "/style/" + idt[0] + "/" + idt[1] + ".html");
                // Targets that resolve outside the style folder, such as a name containing
                // "../..", are skipped without notice.
                if (IsInsideFolder(styleRoot, target))
                {
                    File.Delete(target);
                }
            }
            // Keeps the current category selected once FormatStyleCategory rebuilds the list.
            this.folder = ddlStyleCategory.SelectedValue;
            // Relists files for path across all categories, not for the template selected in
            // ddlCategory.
            this.BindData();
        }

        /// <summary>
        /// Same prefix test as in the page manager: the root is normalised with exactly one
        /// trailing separator, so a sibling such as "styleX" does not pass, and case is ignored.
        /// </summary>
        private static bool IsInsideFolder(string folderPath, string filePath)
        {
            string root = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filePath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

    }
}
