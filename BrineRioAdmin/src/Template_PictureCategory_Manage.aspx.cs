/*
 * Manages picture categories, which are the subfolders of the selected template's Images folder.
 * Page_Load resolves the template on each request. BindData lists the subfolders with their last
 * write times in the grid. The button handlers create, rename and delete folders, then re-list
 * them. Selected folder names arrive in the CheckedIDS hidden field, and IsInImagesFolder checks
 * that resolved paths stay strictly inside Images before a delete or rename.
 */
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Data;
using BrineRio.Entity;
using System;
using System.Data;
using System.IO;

namespace BrineRio.Admin
{
	/// <summary>
    /// Template_PictureCategory_Manage 的摘要说明。
    /// </summary>
    public class Template_PictureCategory_Manage : BrineRio.Web.UI.AdminPage
	{
        /// <summary>
        /// Template folder name; it is set on every request in Page_Load because all handlers build
        /// their paths from it.
        /// </summary>
        string path=string.Empty;
        protected ManageHeader ManageHeader1;
        protected System.Web.UI.WebControls.LinkButton btnAdd;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.LinkButton btnDel;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Button btnAddSubmit;
        protected System.Web.UI.WebControls.Button btnEditSubmit;
        protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected System.Web.UI.WebControls.Panel AddField;
        /// <summary>
        /// Comma-separated names of the grid rows the user selected.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected System.Web.Profile.DefaultProfile Profile
		{
			get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
		}
		protected System.Web.HttpApplication ApplicationInstance
		{
			get { return this.Context.ApplicationInstance; }
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
            IsLogin();
            path = BrineRio.Data.DatabaseProvider.GetInstance().GetSelectedTemplate();
            if (!IsPostBack)
            {
                BindData();
            }
		}

        private void BindData() {
       
            // Only directories are listed and plain files in Images are skipped; Name has ".html"
            // stripped, and Date holds LastWriteTime converted to text.
            System.IO.DirectoryInfo dirinfo = new System.IO.DirectoryInfo(Server.MapPath("../template/" + path+"/Images"));
            DataTable dt = new DataTable("TplTable");
            if (dirinfo.Exists)
            {
                System.IO.FileSystemInfo[] fss = dirinfo.GetFileSystemInfos();
                dt.Columns.Add("Name", typeof(string));
                dt.Columns.Add("Date", typeof(string));
                for (int i = 0; i < fss.Length; i++)
                {
                    if (!(fss[i] is System.IO.FileInfo))
                    {
                        
                        DataRow dr = dt.NewRow();
                        dr["Name"] = fss[i].Name.Replace(".html", "");
                        dr["Date"] = fss[i].LastWriteTime;                     
                        dt.Rows.Add(dr);
                        dt.AcceptChanges();
                    }
                }
            }
            DataView myDataView = dt.DefaultView;
            GridViewShow.DataSource = myDataView;
            
            GridViewShow.DataBind();
        }

      

        /// <summary>
        /// Opens the input panel in add mode with an empty name box.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            AddField.Visible = true;
            btnAddSubmit.Visible = true;
            btnEditSubmit.Visible = false;
            txtName.Text = "";
        }
        /// <summary>
        /// Sorts each selected name into one of three outcomes: a missing folder or one outside
        /// Images goes to rno, a non-empty folder goes to dno, and only an empty folder is deleted.
        /// For example, "a,b" where a does not exist and b holds files reports both lists and
        /// deletes nothing.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {

            string rno = string.Empty;
            string dno = string.Empty;
            // An empty selection splits into one empty name, which resolves to Images itself; the
            // check rejects it, so only a comma is added to rno, and TrimEnd later removes it.
            string[] strArray = CheckedIDS.Value.Split(',');
            foreach (string dir in strArray)
            {
                string DirPath = Server.MapPath("../Template/" + path + "/Images/" + dir);
                if (!IsInImagesFolder(DirPath) || Directory.Exists(DirPath) == false)
                {
                    rno += dir + ",";
                }
                else
                {
                    DirectoryInfo d = new DirectoryInfo(DirPath);
                    if (d.GetFileSystemInfos().Length > 0)
                    {
                        dno += dir + ",";
                    }
                    else
                    {
                        Directory.Delete(DirPath);
                    }
                }
            }

             // Re-lists the folders before the alert, then joins both messages; the success text
             // shows only when both lists are empty.
             BindData();
             string msg = rno.TrimEnd(',');
             if (!string.IsNullOrEmpty(msg)) msg = "类别:" + msg + "不存在或者已经被删除！";

             string used = dno.TrimEnd(',');
             if (!string.IsNullOrEmpty(used)) msg = msg + "类别:" + used + "目录下存在文件！";
             
             msg = msg.Length==0?"类别删除成功！":msg;
             BrineRio.Common.utils.JsAlert(msg, "Template_PictureCategory_Manage.aspx");
             
        }
        /// <summary>
        /// Passes the raw selection to the picture page as its id.
        /// </summary>
        protected void btnManage_Click(object sender, EventArgs e)
        {
            Response.Redirect("Template_Picture_Manage.aspx?id=" + CheckedIDS.Value);
        }
        /// <summary>
        /// Removes every dot from the typed name, so "a.b" creates folder "ab"; a name that already
        /// exists is refused rather than created.
        /// </summary>
        protected void btnAddSubmit_Click(object sender, EventArgs e)
        {
            string DirPath = Server.MapPath("../Template/" + path + "/Images/" + txtName.Text.Replace(".", ""));
            if (Directory.Exists(DirPath))
            {
                BrineRio.Common.utils.JsAlert("该类别已经存在，请换个名字");
            }
            else
            {
                Directory.CreateDirectory(DirPath);
                // The redirect reloads the page as a fresh request, so the grid shows the new
                // folder.
                Response.Redirect("Template_PictureCategory_Manage.aspx");
            }
            
        }

        /// <summary>
        /// Edit mode pre-fills the box with the selection, which is expected to be a single folder
        /// name.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            txtName.Text = CheckedIDS.Value;
            btnEditSubmit.Visible = true;
            btnAddSubmit.Visible = false;
            AddField.Visible = true;
        }

        /// <summary>
        /// Renames the selected folder to the typed name, with dots removed, once both paths pass
        /// the containment check and the target does not exist.
        /// </summary>
        protected void btnEditSubmit_Click(object sender, EventArgs e)
        {
            string source = Server.MapPath("../template/" + path + "/Images/" + CheckedIDS.Value);
            string target = Server.MapPath("../template/" + path + "/Images/" + txtName.Text.Replace(".", ""));
            if (!IsInImagesFolder(source) || !IsInImagesFolder(target))
            {
                BrineRio.Common.utils.JsAlert("类别不存在或者已经被删除！");
            }
            else if (Directory.Exists(target))
            {
                BrineRio.Common.utils.JsAlert("与现有文件夹重名！");
            }
            else
            {
                Directory.Move(source, target);
                AddField.Visible = false;
                BindData();
            }
        }
        /// <summary>
        /// Both paths are made absolute. baseDir ends with a separator, so a sibling such as
        /// "Images2" does not match. The strict length test rejects the Images folder itself, and
        /// "Images/../x" resolves outside and returns false.
        /// </summary>
        private bool IsInImagesFolder(string dirPath)
        {
            string baseDir = Path.GetFullPath(Server.MapPath("../template/" + path + "/Images")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(dirPath).TrimEnd(Path.DirectorySeparatorChar);
            return fullPath.Length > baseDir.Length && fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        #region 根据表单组织一个整理实体的方法
        /// <summary>
        /// Builds a PictureCategory entity whose Name is the text box value passed through
        /// CheckStr.
        /// </summary>
        private PictureCategory GetInfo()
        {
            PictureCategory info = new PictureCategory();
            info.Name = BrineRio.Common.utils.CheckStr(txtName.Text);            

            return info;
        }

        #endregion
    }
}
