/*
 * Manages image files in the Images folder of the template that DatabaseProvider reports as
 * selected. Each subfolder of Images is a category: BindData fills both category dropdowns with
 * the subfolder names and fills GridViewShow with the image files of the chosen subfolder. The add
 * and edit buttons only reveal the upload panel. The submit handlers upload through
 * utils.UploadPictureTpl into the folder chosen in listPictureCategory, then rebuild the listing
 * from the folder chosen in listCategory, filtered by the name box. Deletion takes the
 * comma-separated file names held in CheckedIDS.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Entity;
using System.IO;
using BrineRio.Data;
using BrineRio.Web.UI;
using Resources;

namespace BrineRio.Admin
{
    public partial class Template_Picture_Manage : AdminPage
    {
        /// <summary>
        /// Template folder name, fetched again on every request in Page_Load before any handler
        /// uses it.
        /// </summary>
        public string path = string.Empty;
        public string imagespath = string.Empty; //当前图片文件夹名称
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            this.IsLogin();
            // Must run before every handler, because each one builds its folder paths from path.
            path = DatabaseProvider.GetInstance().GetSelectedTemplate();
            if (!IsPostBack)
            {
                BindData();
            }
        }

        #region 函数
        private void BindData()
        {
            string tplname = string.Empty;
            // Read before the dropdown is rebound at 225, so it holds the value left from the
            // previous state of the list.
            tplname = listCategory.SelectedValue;
            // A query-string id overrides the dropdown, so a link can open a given subfolder
            // directly.
            if (Request.QueryString["id"] != null)
            {
                tplname = Request.QueryString["id"] == null ? "" : Request.QueryString["id"].ToString();
                listCategory.SelectedIndex = BrineRio.Common.utils.GetSelectedIndex(listCategory, tplname);
                imagespath = tplname;
            }
            else
            {
                listCategory.SelectedIndex = BrineRio.Common.utils.GetSelectedIndex(listCategory, tplname) - 1;
                imagespath = tplname;
            }
            // First pass: keeps only directories (entries that are not FileInfo), which become the
            // category names.
            DirectoryInfo TplDirectory = new DirectoryInfo(Server.MapPath("../template/" + path + "/Images"));
            DataTable Table = new DataTable("TplTable");
            if (TplDirectory.Exists)
            {
                //此数组用于存储所有模版
                FileSystemInfo[] TplList = TplDirectory.GetFileSystemInfos();
                //定义模版字段名
                Table.Columns.Add("Name", typeof(string));
                Table.Columns.Add("Date", typeof(string));
                for (int i = 0; i < TplList.Length; i++)
                {
                    //判断如果是文件就不显示
                    if (TplList[i] as FileInfo == null)
                    {
                        DataRow Row = Table.NewRow();
                        Row["Name"] = TplList[i].Name.Replace(".html", "");
                        Row["Date"] = TplList[i].LastWriteTime;
                        Table.Rows.Add(Row);
                        // Called after each row so the table holds no pending changes when it is
                        // bound.
                        Table.AcceptChanges();
                    }
                }

            }
            DataView TplView = Table.DefaultView;
            // Both dropdowns are bound to the same view, so upload and listing offer the same set
            // of subfolders.
            utils.BindSelect(listCategory, TplView, Resources.Resource.PleaseSelect.ToString(), "", "name", "name");
            utils.BindSelect(listPictureCategory, TplView, Resources.Resource.PleaseSelect.ToString(), "", "name", "name");

            // Second pass: lists the files of the chosen subfolder; an empty or missing subfolder
            // gives a table with no columns and an empty grid.
            TplDirectory = new DirectoryInfo(Server.MapPath("../template/" + path + "/Images/" + tplname));
            Table = new DataTable("PictureTable");
            if (TplDirectory.Exists)
            {
                //此数组用于存储所有模版
                FileSystemInfo[] TplList = TplDirectory.GetFileSystemInfos();
                //定义模版字段名
                Table.Columns.Add("Name", typeof(string));
                Table.Columns.Add("Date", typeof(string));
                for (int i = 0; i < TplList.Length; i++)
                {
                    FileInfo fi = TplList[i] as FileInfo;
                    string name = fi != null ? fi.Name.ToLower() : "";
                    // The match is a substring test on the lower-cased name, so "a.JPG" and also
                    // "a.jpg.txt" are listed.
                    if (fi != null && (name.IndexOf(".gif") != -1 || name.IndexOf(".jpg") != -1 || name.IndexOf(".png") != -1 || name.IndexOf(".bmp") != -1))
                    {
                        DataRow Row = Table.NewRow();
                        Row["Name"] = TplList[i].Name.Replace(".html", "");
                        Row["Date"] = TplList[i].LastWriteTime;
                        Table.Rows.Add(Row);
                        Table.AcceptChanges();
                    }
                }

            }
            TplView = Table.DefaultView;
            GridViewShow.DataSource = TplView;
            GridViewShow.DataBind();


        }

        /// <summary>
        /// 获取图片的临时文件地址
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public static string GetTmpImg(string img)
        {
            // Uses only the first two dot-separated parts: "photo.jpg" gives "photo_tmp.jpg", and
            // "a.b.jpg" gives "a_tmp.b".
            string[] imgumber = img.Split('.');
            return imgumber[0] + "_tmp." + imgumber[1];
        }
        /// <summary>
        /// 获取图片的水印后地址
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public static string GetMarkImg(string img)
        {
            // Same splitting as GetTmpImg: "photo.jpg" gives "photo_mark.jpg".
            string[] imgumber = img.Split('.');
            return imgumber[0] + "_mark." + imgumber[1];
        }
        #endregion
        #region 事件
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Only reveals the upload panel; the upload itself runs in btnAddSubmit_Click or
            // btnAddSubmitDialog_Click.
            AddField.Visible = true;
            btnEditSubmit.Visible = false;
            btnAddSubmit.Visible = true;
            AlphaField.Style["display"] = "";
            buttonPi.Visible = true;
            listPictureCategory.SelectedIndex=BrineRio.Common.utils.GetSelectedIndex(listPictureCategory, listCategory.SelectedValue);
            imagespath = listCategory.SelectedValue.ToString();
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            AddField.Visible = true;
            btnEditSubmit.Visible = true;
            btnAddSubmit.Visible = false;
            AlphaField.Style["display"] = "";
            buttonPi.Visible = false;
            // Keeps the checked file name so btnEditSubmit_Click can pass it to UploadPictureTpl
            // as the file being replaced.
            lblOldSrc.Text = CheckedIDS.Value;
            listPictureCategory.SelectedIndex = BrineRio.Common.utils.GetSelectedIndex(listPictureCategory, listCategory.SelectedValue);
            imagespath = listCategory.SelectedValue.ToString();
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            // Names are comma-separated, e.g. "a.png,b.gif", and are resolved against the folder
            // chosen in listCategory.
            string url = CheckedIDS.Value;
            string[] b = url.Split(',');
            string imagesDir = Path.GetFullPath(Server.MapPath("../Template/" + path + "/Images/" + listCategory.SelectedValue));
            for (int i = 0; i < b.Length; i++)
            {
                string file = Path.GetFullPath(Path.Combine(imagesDir, b[i]));
                // Deletes only paths that resolve inside imagesDir; "..\x.png" resolves to the
                // parent folder and is skipped. TrimEnd keeps a single separator before the
                // comparison.
                if (file.StartsWith(imagesDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                    File.Delete(file);

            }
            AddField.Visible = false;
            BindData();
        }

        protected void btnEditSubmit_Click(object sender, System.EventArgs e)
        {

            //上传图片
            if ((Request.Form["UploadType"] == "0")&&(fileSrc.FileContent.Length == 0))
            {
                utils.JsAlert("选择正确的文件路径！");
                return;
            }
            // With no posted file, the edit only relists the folder and leaves the files
            // unchanged.
            if (fileSrc.PostedFile.ContentLength != 0)
            {
                BrineRio.Common.utils.UploadPictureTpl(fileSrc, "Template/" + path + "/Images/" + listPictureCategory.SelectedValue, lblOldSrc.Text);
            }
            // The cleaned text is placed inside the RowFilter LIKE pattern below.
            string NameData = BrineRio.Common.utils.CheckStr(txtName.Text);
            string tplname = listCategory.SelectedValue.ToString();
            imagespath = tplname;
            btnAdd.Enabled = true;

            //加载模版
            DirectoryInfo TplDirectory = new DirectoryInfo(Server.MapPath("../template/" + path + "/Images/" + tplname));
            DataTable Table = new DataTable("TplTable");
            if (TplDirectory.Exists)
            {
                //此数组用于存储所有模版
                FileSystemInfo[] TplList = TplDirectory.GetFileSystemInfos();
                //定义模版字段名
                Table.Columns.Add("Name", typeof(string));
                Table.Columns.Add("Date", typeof(string));
                for (int i = 0; i < TplList.Length; i++)
                {
                    FileInfo fi = TplList[i] as FileInfo;
                    string name = fi != null ? fi.Name.ToLower() : "";
                    if (fi != null && (name.IndexOf(".gif") != -1 || name.IndexOf(".jpg") != -1 || name.IndexOf(".png") != -1 || name.IndexOf(".bmp") != -1))
                    {
                        DataRow Row = Table.NewRow();
                        Row["Name"] = TplList[i].Name.Replace(".html", "");
                        Row["Date"] = TplList[i].LastWriteTime;
                        Table.Rows.Add(Row);
                        Table.AcceptChanges();
                    }
                }

            }
            DataView TplView = Table.DefaultView;
            // A listing with no rows is swapped for a fresh DataView, so the grid binds nothing.
            if (TplView.Count == 0)
                TplView = new DataView();
            if (NameData.Trim() != "")
                TplView.RowFilter = " Name LIKE '%" + NameData + "%'";
            GridViewShow.DataSource = TplView;

            GridViewShow.DataBind();

            AddField.Visible = false;
            AddField.Visible = false;
            AlphaField.Style["display"] = "none";



        }

        protected void btnAddSubmit_Click(object sender, System.EventArgs e)
        {
            //获取如果是远程的文件 检查是否符合规则 jpg|gif
            if (Request.Form["UploadType"] == "0")
            {
                if (fileSrc.FileContent.Length == 0)
                {
                    utils.JsAlert("选择正确的文件路径！");
                    return;
                }
                else
                {
                    string allowed_file_types = ".jpg .gif .bmp .png";
                    int dotIndex = fileSrc.FileName.LastIndexOf('.');
                    // "pic.PNG" gives ".png" and is accepted, while "doc.txt" is rejected.
                    // "README" has no dot, so strExt is "" and the check below does not reject it.
                    string strExt = dotIndex >= 0 ? fileSrc.FileName.Substring(dotIndex).ToLower() : "";
                    if (fileSrc.FileName.LastIndexOf('.') > 0 && !(strExt == ".jpg" || strExt == ".gif" || strExt == ".bmp" || strExt == ".png"))
                    {

                        utils.JsAlert("远程图片路径的后缀名应为： " + allowed_file_types);
                        return;
                    }
                }
            }
            //上传图片
            BrineRio.Common.utils.UploadPictureTpl(fileSrc, "Template/" + path + "/Images/" + listPictureCategory.SelectedValue);
            string NameData = BrineRio.Common.utils.CheckStr(txtName.Text);
            string tplname = listCategory.SelectedValue.ToString();
            imagespath = tplname;
            btnAdd.Enabled = true;

            //加载模版
            DirectoryInfo TplDirectory = new DirectoryInfo(Server.MapPath("../template/" + path + "/Images/" + tplname));
            DataTable Table = new DataTable("TplTable");
            if (TplDirectory.Exists)
            {
                //此数组用于存储所有模版
                FileSystemInfo[] TplList = TplDirectory.GetFileSystemInfos();
                //定义模版字段名
                Table.Columns.Add("Name", typeof(string));
                Table.Columns.Add("Date", typeof(string));
                for (int i = 0; i < TplList.Length; i++)
                {
                    FileInfo fi = TplList[i] as FileInfo;
                    string name = fi != null ? fi.Name.ToLower() : "";
                    if (fi != null && (name.IndexOf(".gif") != -1 || name.IndexOf(".jpg") != -1 || name.IndexOf(".png") != -1 || name.IndexOf(".bmp") != -1))
                    {
                        DataRow Row = Table.NewRow();
                        Row["Name"] = TplList[i].Name.Replace(".html", "");
                        Row["Date"] = TplList[i].LastWriteTime;
                        Table.Rows.Add(Row);
                        Table.AcceptChanges();
                    }
                }

            }
            DataView TplView = Table.DefaultView;
            if (TplView.Count == 0)
                TplView = new DataView();
            if (NameData.Trim() != "")
                TplView.RowFilter = " Name LIKE '%" + NameData + "%'";
            GridViewShow.DataSource = TplView;

            GridViewShow.DataBind();

            AddField.Visible = false;
            AddField.Visible = false;
            AlphaField.Style["display"] = "none";



        }

        /// <summary>
        /// Uploads, then redirects to the page with no query string, so the listing is rebuilt from
        /// scratch.
        /// </summary>
        protected void btnAddSubmitDialog_Click(object sender, EventArgs e)
        {
            BrineRio.Common.utils.UploadPictureTpl(fileSrc, "Template/" + path + "/Images/" + listPictureCategory.SelectedValue);
            Response.Redirect("Template_Picture_Manage.aspx");
        }
        #endregion

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            string NameData = BrineRio.Common.utils.CheckStr(txtName.Text);
            string tplname = listCategory.SelectedValue.ToString();
            imagespath = tplname;
            //加载模版
            DirectoryInfo TplDirectory = new DirectoryInfo(Server.MapPath("../template/" + path + "/Images/" + tplname));
            DataTable Table = new DataTable("TplTable");
            if (TplDirectory.Exists)
            {
                //此数组用于存储所有模版
                FileSystemInfo[] TplList = TplDirectory.GetFileSystemInfos();
                //定义模版字段名
                Table.Columns.Add("Name", typeof(string));
                Table.Columns.Add("Date", typeof(string));
                for (int i = 0; i < TplList.Length; i++)
                {
                    // Unlike the other listings, this keeps every file and does not filter on
                    // image extensions.
                    if (TplList[i] as FileInfo != null)
                    {
                        DataRow Row = Table.NewRow();
                        Row["Name"] = TplList[i].Name.Replace(".html", "");
                        Row["Date"] = TplList[i].LastWriteTime;
                        Table.Rows.Add(Row);
                        Table.AcceptChanges();
                    }
                }

            }
            DataView TplView = Table.DefaultView;
            if (TplView.Count == 0)
                TplView = new DataView();
            if (NameData.Trim() != "")
                TplView.RowFilter = " Name LIKE '%" + NameData + "%'";
            GridViewShow.DataSource = TplView;

            GridViewShow.DataBind();
            AddField.Visible = false;


        }

        protected void btnManage_Click(object sender, EventArgs e)
        {
            Response.Redirect("Template_PictureCategory_Manage.aspx");

        }

        /// <summary>
        /// For each id, looks up the stored Src and deletes that file together with its _tmp and
        /// _mark variants. Any exception, such as a lookup returning no rows, is swallowed so the
        /// remaining ids are still processed.
        /// </summary>
        private void DelPictureByIDS(string ids)
        {
            string[] idsNumber = ids.Split(',');
            for (int i = 0; i < idsNumber.Length; i++)
            {
                DataTable dt = DatabaseProvider.GetInstance().GetPictureById(idsNumber[i]);
                try
                {
                    File.Delete(Server.MapPath("../" + dt.Rows[0]["Src"].ToString()));
                    File.Delete(Server.MapPath("../" + GetTmpImg(dt.Rows[0]["Src"].ToString())));
                    File.Delete(Server.MapPath("../" + GetMarkImg(dt.Rows[0]["Src"].ToString())));
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Closes the upload panel without uploading or rebinding anything.
        /// </summary>
        protected void Btnrevoke_Click(object sender, EventArgs e)
        {
            AddField.Visible = false;
            AlphaField.Style["display"] = "none";
        }
    }
}
