/*
 * Registers a template folder that already sits under template, so that it can be loaded from the
 * template list. With an id in the query string, Page_Load shows the stored record on the first
 * request and hides the add button, so the page only displays it. Without an id, btnAdd_Click
 * checks the folder on disk and inserts a new record.
 */
using System;
using System.Data;
using System.IO;
using System.Web.UI.WebControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    /// <summary>
    /// 登记模板：template 下已上传好的模板文件夹登记后才能在模板列表里加载（带 id 时只显示）
    /// </summary>
    public class Template_Template_Operate : AdminPage
    {
        protected TextBox txtName;
        protected TextBox txtPath;
        protected TextBox txtAuthor;
        protected TextBox txtNumber;
        protected TextBox txtVersion;
        protected Button btnAdd;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            if (!IsPostBack && Request.QueryString["id"] != null)
            {
                DataTable dt = DatabaseProvider.GetInstance().GetTemplateById(Request.QueryString["id"]);
                // An unknown id returns before anything is filled, so the empty form and the add
                // button stay shown.
                if (dt.Rows.Count == 0) return;
                txtName.Text = dt.Rows[0]["Name"].ToString();
                txtPath.Text = dt.Rows[0]["Path"].ToString();
                txtAuthor.Text = dt.Rows[0]["Author"].ToString();
                txtNumber.Text = dt.Rows[0]["Number"].ToString();
                txtVersion.Text = dt.Rows[0]["Version"].ToString();
                btnAdd.Visible = false;
            }
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            string path = txtPath.Text.Trim();
            if (txtName.Text.Trim() == "" || path == "")
            {
                utils.JsAlert("请输入模板名称和文件夹");
                return;
            }
            // The folder must be one plain name, and any dot or slash is rejected;
            // template/<name>/page must also exist relative to the site, so "blue" needs
            // ../template/blue/page.
            if (path.IndexOfAny(new char[] { '.', '/', '\\' }) != -1 || !Directory.Exists(Server.MapPath("../template/" + path + "/page")))
            {
                utils.JsAlert("模板文件夹 template/" + path + "/page 不存在");
                return;
            }
            BrineRio.Entity.Template info = new BrineRio.Entity.Template();
            info.Name = txtName.Text.Trim();
            info.Path = path;
            // The preview image path is derived from the folder, not entered: "blue" gives
            // template/blue/preview.jpg.
            info.Src = "template/" + path + "/preview.jpg";
            info.Author = txtAuthor.Text.Trim();
            info.Number = txtNumber.Text.Trim();
            info.Version = txtVersion.Text.Trim();
            DatabaseProvider.GetInstance().InsertTemplate(info);
            RecordAdminLog("Add", "Path={" + path + "}");
            utils.ShowSuccess(Resources.Resource.GoOnADD, "Template_Template_Operate.aspx", Resources.Resource.ReturnList, "Template_Template_Manage.aspx");
        }
    }
}
