/*
 * Lets an admin view, create and overwrite CSS files in the Css folder of a template folder under
 * ../template. Page_Load reads id, path and name from the query string; a non-"0" id switches the
 * form into edit mode and loads that file into fckcontent. btnAdd_Click writes a new file named
 * after txtTitle and refuses one that already exists, while btnEdit_Click overwrites the file
 * named by id. Every file name passes through GetCssFile before any read or write.
 */
using System;
using System.Web.Security;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using Resources;
using System.IO;
namespace BrineRio.Admin
{
    public partial class Template_Css_Operate : AdminPage
    {
        /// <summary>
        /// "0" marks add mode; any other value is the CSS file name without its extension.
        /// </summary>
        public string id = string.Empty;
        public string path = string.Empty;
        public string tplname = string.Empty;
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
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.IsLogin();
            id = Request.QueryString["id"] == null ? "0" : Request.QueryString["id"];
            path = Request.QueryString["path"] == null ? "" : Request.QueryString["path"];
            tplname = Request.QueryString["name"] == null ? "" : Request.QueryString["name"];

            // Runs only on the first request, so a postback keeps the text the user edited instead
            // of reloading it from disk.
            if (!IsPostBack)
            {
                if (id != "0")
                {
                    //为编辑绑定数据
                    BindData();
                    FormatStatus();
                }
            }
        }

        private void FormatStatus()
        {
            btnAdd.Visible = false;
            btnEdit.Visible = true;
            // Shows the row that is hidden in add mode, and locks the name box so an edit cannot
            // rename the file.
            SelfPage.Style["display"] = "";
            txtTitle.Text = id;
            txtTitle.Enabled = false;
        }
        private string GetCssFile(string name)
        {
            string baseDir = Path.GetFullPath(Server.MapPath("../template"));
            string cssDir = Path.GetFullPath(Server.MapPath("../template/" + path + "/Css"));
            string file = Path.GetFullPath(Path.Combine(cssDir, name + ".css"));
            // For path "default" and name "main", file is ../template/default/Css/main.css. Name
            // "../x" resolves to template/default/x.css, whose directory is not cssDir, so the
            // request ends with a 400; a path that climbs out of ../template is rejected the same
            // way.
            if (!cssDir.StartsWith(baseDir + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)
                || !string.Equals(Path.GetDirectoryName(file), cssDir, StringComparison.OrdinalIgnoreCase))
                throw new HttpException(400, "Bad request");
            return file;
        }

        private void BindData()
        {
             string fckcontrol= File.ReadAllText(GetCssFile(id));
             fckcontent.Text = fckcontrol;

        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            string savePath = GetCssFile(txtTitle.Text);
            if (File.Exists(savePath))
                { utils.JsAlert("该页面已经存在"); return; }
            else
                File.WriteAllText(savePath, fckcontent.Text);

            //返回
            utils.ShowSuccess(new string[4] { Resources.Resource.GoOnADD, "Template_Css_Operate.aspx?path=" + path + "&name=" + tplname, Resources.Resource.ReturnList, "Template_Css_Manage.aspx" });
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Overwrites without checking that the file exists, so a missing id creates it.
            File.WriteAllText(GetCssFile(id), fckcontent.Text);
            //返回
            utils.ShowSuccess(new string[4] { Resources.Resource.GoOnEdit, "Template_Css_Operate.aspx?path=" + path + "&name=" + tplname + "&id=" + id, Resources.Resource.ReturnList, "Template_Css_Manage.aspx" });
        }

        private NoticeInfo GetInfo()
        {
            NoticeInfo model = new NoticeInfo();


            return model;
        }


    }
}
