/*
 * Serves a dialog for browsing and maintaining the image files of the currently selected template.
 * The subfolders of the template's Images folder act as categories and fill both category
 * drop-downs, and the chosen category's .gif and .jpg files are bound to the DataList. Page_Load
 * resolves the template folder on every request, since each handler builds paths from it, and
 * binds data only on first load. The handlers upload into a category, filter the listing by name,
 * or delete checked files. Afterwards they either rebind or redirect back with the category in the
 * id query value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public class Template_Picture_Manage_Dialog : BrineRio.Web.UI.AdminPage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.Label lblCategory;
        protected System.Web.UI.WebControls.DropDownList listCategory;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.LinkButton btnAdd;
        protected System.Web.UI.WebControls.LinkButton btnDel;
        protected System.Web.UI.WebControls.DataList GridViewShow;
        protected System.Web.UI.WebControls.Label lblPictureCategory;
        protected System.Web.UI.WebControls.DropDownList listPictureCategory;
        protected System.Web.UI.WebControls.Label lblSrc;
        protected System.Web.UI.WebControls.FileUpload fileSrc;
        protected System.Web.UI.WebControls.Button btnAddSubmit;
        protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.Panel AddField;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Template folder name from the database provider, refreshed in Page_Load on each request.
        /// </summary>
        public string path = string.Empty;
        /// <summary>
        /// Category currently shown; each listing path sets it to the folder it reads.
        /// </summary>
        public string imagespath = string.Empty;
        /// <summary>
        /// IsLogin runs before anything else. path must be set on postbacks too, because the click
        /// handlers build folder paths from it.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            IsLogin();
            path = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate();
            if (!IsPostBack)
                BindData();

        } 

        /// <summary>
        /// 绑定数据并选中传递过来的类型
        /// </summary>
        private void BindData()
        {
            string categoryid = string.Empty;

            // Without an id query value, the category comes from the drop-down's current
            // selection; with one, the query value wins.
            categoryid = listCategory.SelectedValue;
            if (Request.QueryString["id"] != null)
            {
                categoryid = Request.QueryString["id"] == null ? "" : Request.QueryString["id"].ToString();
                listCategory.SelectedIndex = utils.GetSelectedIndex(listCategory, categoryid);
                imagespath = categoryid;
            }
            else
            {
                listCategory.SelectedIndex = utils.GetSelectedIndex(listCategory, categoryid) - 1;
                imagespath = categoryid;
            }

            // Category list: each subdirectory of the Images folder gives a Name and a last-write
            // Date.
            DirectoryInfo dir = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Images"));
            DataTable dt = new DataTable("TplTable");
            if (dir.Exists == true)
            {
                System.IO.FileSystemInfo[] infos = dir.GetFileSystemInfos();
                dt.Columns.Add("Name", System.Type.GetType("System.String"));
                dt.Columns.Add("Date", System.Type.GetType("System.String"));
                for (int i = 0; i < infos.Length; i++)
                {
                    FileInfo fi = infos[i] as FileInfo;
                    // Only entries that are not files, that is directories, become categories
                    // here; this is the reverse of the file test used for pictures.
                    if (fi == null)
                    {
                        DataRow dr = dt.NewRow();
                        dr["Name"] = infos[i].Name.Replace(".html", "");
                        dr["Date"] = infos[i].LastWriteTime;
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            DataView dv = dt.DefaultView;
            // listCategory gets a leading "please select" item with an empty value.
            // listPictureCategory gets the same names without that entry, so an upload targets a
            // named folder.
            utils.BindSelect(listCategory, dv, Resources.Resource.PleaseSelect.ToString(), "", "name", "name");
            listPictureCategory.DataSource = dv;
            listPictureCategory.DataTextField = "Name";
            listPictureCategory.DataValueField = "Name";
            listPictureCategory.DataBind();


            // 绑定图片
            dir = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Images/" + categoryid));
            dt = new DataTable("PictureTable");
            if (dir.Exists == true)
            {
                System.IO.FileSystemInfo[] infos = dir.GetFileSystemInfos();
                dt.Columns.Add("Name", System.Type.GetType("System.String"));
                dt.Columns.Add("Date", System.Type.GetType("System.String"));
                for (int i = 0; i < infos.Length; i++)
                {
                    FileInfo fi = infos[i] as FileInfo;
                    // Lowercased substring test, so "Logo.JPG" passes, and so does any name merely
                    // containing ".gif" or ".jpg".
                    if (fi != null && (fi.Name.ToLower().IndexOf(".gif") != -1 || fi.Name.ToLower().IndexOf(".jpg") != -1))
                    {
                        DataRow dr = dt.NewRow();
                        dr["Name"] = infos[i].Name.Replace(".html", "");
                        dr["Date"] = infos[i].LastWriteTime;
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            dv.Sort = "Date DESC";
            dv = dt.DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }


        /// <summary>
        /// 转换临时水印图片名
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public static string GetTmpImg(string img)
        {
            // Splits on dots and keeps only the first two parts, e.g. "a.gif" becomes "a_tmp.gif".
            // The name needs at least one dot, and a dot earlier in a folder part of the path
            // shifts which parts are used.
            return img.Split('.')[0] + "_tmp." + img.Split('.')[1];
        }

        /// <summary>
        /// 转换水印图片名
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public static string GetMarkImg(string img)
        {
            // Same rule as GetTmpImg with "_mark", e.g. "a.jpg" becomes "a_mark.jpg".
            return img.Split('.')[0] + "_mark." + img.Split('.')[1];
        }


        /// <summary>
        /// 打开模板图片添加显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Shows the upload panel and preselects the upload category to match the category
            // being browsed, so a new picture lands in the folder on screen.
            AddField.Visible = true;
            btnAddSubmit.Visible = true;
            listPictureCategory.SelectedIndex = utils.GetSelectedIndex(listPictureCategory, listCategory.SelectedValue.ToString());
            imagespath = listCategory.SelectedValue.ToString();
        }

        /// <summary>
        /// 批量删除模板图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            // CheckedIDS holds comma-separated file names; empty pieces, such as those in
            // "a.gif,,b.jpg,", are dropped.
            string ids = CheckedIDS.Value;
            string[] id = ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Folder of the category chosen in listCategory; each checked name is resolved inside
            // it.
            string folder = Server.MapPath("../Template/" + path + "/Images/" + listCategory.SelectedValue);
            for (int i = 0; i < id.Length; i++)
            {
                string file = GetFileInFolder(folder, id[i]);
                // Names that resolve outside the folder come back null and are skipped.
                if (file != null)
                    File.Delete(file);
            }
            AddField.Visible = false;
            // Rebinding rereads the folder so deleted files drop out of the list. The category
            // comes from the id query value if the URL still carries one, otherwise from the
            // selection.
            BindData();

        }

        /// <summary>
        /// Normalizes the folder to a full path ending in one separator, combines it with the name
        /// and normalizes again. The result is accepted only if it still starts with that base,
        /// compared case-insensitively. For example, "x.gif" gives base plus "x.gif", while
        /// "..\y.gif" resolves into the parent and returns null. The trailing separator stops a
        /// sibling such as "Images2" from matching a base of "Images".
        /// </summary>
        private static string GetFileInFolder(string folder, string name)
        {
            string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(baseDir, name));
            if (!full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                return null;
            return full;
        }


        /// <summary>
        /// 上传图片添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            // Uploads into the upload drop-down's category, while the listing below reads the
            // folder selected in listCategory, which can be a different one.
            utils.UploadPictureTpl(fileSrc, "Template/" + path + "/Images/" + listPictureCategory.SelectedValue);
            // The cleaned text serves only as a name filter for the listing.
            string name = utils.CheckStr(txtName.Text);
            string listtype = listCategory.SelectedValue.ToString();
            imagespath = listtype;
            btnAdd.Enabled = true;
            //绑定数据

            DirectoryInfo dir = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Images/" + listtype));
            DataTable dt = new DataTable("TplTable");
            if (dir.Exists == true)
            {
                System.IO.FileSystemInfo[] infos = dir.GetFileSystemInfos();
                dt.Columns.Add("Name", System.Type.GetType("System.String"));
                dt.Columns.Add("Date", System.Type.GetType("System.String"));
                for (int i = 0; i < infos.Length; i++)
                {
                    FileInfo fi = infos[i] as FileInfo;
                    // Unlike search, every file in the folder is listed here, not just .gif and
                    // .jpg.
                    if (fi != null)
                    {
                        DataRow dr = dt.NewRow();
                        dr["Name"] = infos[i].Name.Replace(".html", "");
                        dr["Date"] = infos[i].LastWriteTime;
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            DataView dv = dt.DefaultView;
            // An empty table is swapped for a table-less DataView, which the DataList binds as no
            // rows.
            if (dv.Count == 0) dv = new DataView();
            if (name.Trim() != "")
                dv.RowFilter = " Name LIKE '%" + name + "%'";
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
            AddField.Visible = false;
            AddField.Visible = false;
        }

        /// <summary>
        /// 弹出框上传图片添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddSubmitDialog_Click(object sender, EventArgs e)
        {
            // Redirecting with id makes the next first-load BindData select and list the category
            // that just received the upload.
            utils.UploadPictureTpl(fileSrc, "Template/" + path + "/Images/" + listPictureCategory.SelectedValue);
            Response.Redirect("Template_Picture_Manage_Dialog.aspx?id=" + listPictureCategory.SelectedValue);
        } 

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, System.EventArgs e)
        {
            string name = utils.CheckStr(txtName.Text);
            string listtype = listCategory.SelectedValue.ToString();
            imagespath = listtype;

            //绑定数据

            DirectoryInfo dir = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path + "/Images/" + listtype));
            DataTable dt = new DataTable("TplTable");
            if (dir.Exists == true)
            {
                System.IO.FileSystemInfo[] infos = dir.GetFileSystemInfos();
                dt.Columns.Add("Name", System.Type.GetType("System.String"));
                dt.Columns.Add("Date", System.Type.GetType("System.String"));
                for (int i = 0; i < infos.Length; i++)
                {
                    FileInfo fi = infos[i] as FileInfo;
                    if (fi != null && (fi.Name.ToLower().IndexOf(".gif") != -1 || fi.Name.ToLower().IndexOf(".jpg") != -1))
                    {
                        DataRow dr = dt.NewRow();
                        dr["Name"] = infos[i].Name.Replace(".html", "");
                        dr["Date"] = infos[i].LastWriteTime;
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            DataView dv = dt.DefaultView;
            if (dv.Count == 0) dv = new DataView();
            if (name.Trim() != "")
                dv.RowFilter = " Name LIKE '%" + name + "%'";
            dv.Sort = "Date DESC";
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();

            // Hides the upload panel so a search leaves only the listing on screen.
            AddField.Visible = false;
        }

        /// <summary>
        /// 管理模板图片类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnManage_Click(object sender, EventArgs e)
        {
            Response.Redirect("Template_PictureCategory_Manage.aspx");
        }


        /// <summary>
        /// For each comma-separated id, looks up the picture row and deletes its Src file plus the
        /// _tmp and _mark variants, with paths relative to the parent folder.
        /// </summary>
        private void DelPictureByIDS(string ids)
        {
            string[] id = ids.Split(',');
            for (int i = 0; i < id.Length; i++)
            {
                DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetPictureById(id[i]);
                // 删除文件
                try
                {
                    File.Delete(Server.MapPath("../" + dt.Rows[0]["Src"].ToString()));
                    File.Delete(Server.MapPath("../" + GetTmpImg(dt.Rows[0]["Src"].ToString())));
                    File.Delete(Server.MapPath("../" + GetMarkImg(dt.Rows[0]["Src"].ToString())));
                }
                catch { }
            }
        }

        /// <summary>
        /// 取消图片添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Hides the upload panel without touching files or the listing.
            AddField.Visible = false;
        }
    }
}
