/*
 * Creates, edits and renames style files stored as {name}.html under
 * template/{path}/Style/{category}. Page_Load reads id, path, name and folder from the query
 * string on every request. On the first request it builds the category list, shows the one button
 * matching the folder, and, when id is not "0", loads the file into the editor in edit mode.
 * btnAdd and btnEdit resolve file paths through GetStyleFile, which confines them to the template
 * tree, and pass the content through ChangeStr before writing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.XPath;
using System.Data.SqlClient;

using BrineRio.Entity;
using BrineRio.Config;
using BrineRio.Config.Provider;
using BrineRio.Common;
using Resources;
using System.IO;

namespace BrineRio.Admin
{
    /// <summary>
    /// 系统样式修改
    /// </summary>
    public partial class Template_Style_Operate : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Style file name without .html; "0" means a new style.
        /// </summary>
        public string id = string.Empty;
        /// <summary>
        /// Template folder name under ../template/.
        /// </summary>
        public string path = string.Empty;
        /// <summary>
        /// Template display name, carried through unchanged into the redirect URLs.
        /// </summary>
        public string tplname = string.Empty;

        /// <summary>
        /// Style category code, which is also the folder name under Style, such as MS or AS.
        /// </summary>
        public string folder = string.Empty;

        /// <summary>
        /// Virtual path from the real base config, read again on every request.
        /// </summary>
        public string BaseConfigPath = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();
            BaseConfigInfo config = BaseConfigInfoProvider.GetRealBaseConfig();
            BaseConfigPath = config.VirtualPath;

            id = (Request.QueryString["id"] == null) ? "0" : Request.QueryString["id"].Trim();

            path = (Request.QueryString["path"] == null) ? "" : Request.QueryString["path"];

            tplname = (Request.QueryString["name"] == null) ? "" : Request.QueryString["name"];

            // MS is the default only when the parameter is absent; an empty value reaches the else
            // branch in FormatStyleCategory.
            folder = (Request.QueryString["folder"] == null) ? "MS" : Request.QueryString["folder"].Trim();

            // Controls are set up only on the first request. The query values above are still
            // re-read on postbacks, so they are current when the click handlers run.
            if (!IsPostBack)
            {
                FormatStyleCategory();

                if (id != "0")
                {
                    BindData();
                    FormatStatus();
                }

            }
        }

        private void FormatStyleCategory()
        {
            // Each item value is a Style subfolder name, and is used as the category in
            // GetStyleFile.
            ddlStyleCategory.Items.Add(new ListItem("商品样式", "MS"));
            ddlStyleCategory.Items.Add(new ListItem("文章样式", "AS"));

            ddlStyleCategory.Items.Add(new ListItem("公告样式", "NS"));
            ddlStyleCategory.Items.Add(new ListItem("品牌样式", "BS"));
            ddlStyleCategory.Items.Add(new ListItem("导购样式", "DS"));
            ddlStyleCategory.Items.Add(new ListItem("团购样式", "GS"));
            ddlStyleCategory.Items.Add(new ListItem("夺宝奇兵样式", "SS"));
            ddlStyleCategory.Items.Add(new ListItem("活动样式", "HS"));
            ddlStyleCategory.Items.Add(new ListItem("优惠卷样式", "YS"));
            ddlStyleCategory.Items.Add(new ListItem("综合类样式", "PUB"));

            // All buttons are hidden first so that exactly one is shown below.
            displayall();

            if (folder != "")
            {
                // folder is upper-cased to compare with the item values and lower-cased to build
                // the control id. For example, folder=as shows button_as.
                ddlStyleCategory.SelectedIndex = utils.GetSelectedIndex(ddlStyleCategory, folder.ToUpper());
                System.Web.UI.Control tmpButton = this.Page.FindControl("button_" + folder.ToLower());
                tmpButton.Visible = true;
            }
            else
            {
                button_ms.Visible = true;
            }
        }

        private void displayall()
        {
            button_ms.Visible = false;
            button_as.Visible = false;
            button_ns.Visible = false;
            button_bs.Visible = false;
            button_ds.Visible = false;
            button_ls.Visible = false;
            button_hs.Visible = false;
            button_gs.Visible = false;
            button_ss.Visible = false;
            button_fs.Visible = false;
            button_ys.Visible = false;
            button_pub.Visible = false;
        }

        /// <summary>
        /// Edit mode: only the edit button is offered, and the category list is disabled.
        /// </summary>
        private void FormatStatus()
        {
            btnAdd.Visible = false;
            btnEdit.Visible = true;

            ddlStyleCategory.Enabled = false;
        }

        private void BindData()
        {
            string path_file;
            // The file is read from the folder given in the query string, not from the list
            // selection.
            path_file = GetStyleFile(folder, id);
            string content=string.Empty;
            if (File.Exists(path_file))
            {
               content = System.IO.File.ReadAllText(path_file);
            }else
            {
               // If the file does not exist, an alert is raised and the editor opens empty, with
               // the title still set to id.
               utils.JsAlert(Resource.IsDelYes);
            }

            fckcontent.Text = content;

            // The title starts as the current name; btnEdit compares its dot-stripped value with
            // id to detect a rename.
            txtTitle.Text = id;

        }



        protected void btnAdd_Click(object sender, EventArgs e)
        {
             // Dots are stripped from the title before it becomes a file name, so "a.b" is saved
             // as "ab.html"; an existing file of that name is refused.
             string path_file = GetStyleFile(ddlStyleCategory.SelectedValue, txtTitle.Text.Replace(".", ""));
             if (File.Exists(path_file))
             {
                 utils.JsAlert("该名称已存在，请使用其他的名字");
                 return;
             }
             // Content passes through ChangeStr before writing. The user is then offered to add
             // another style or return to the manage page for the chosen category.
             System.IO.File.WriteAllText(path_file, ChangeStr(fckcontent.Text));
                 utils.ShowSuccess(Resource.GoOnADD, "Template_Style_Operate.aspx?path=" + path + "&name=" + tplname + "&folder=" + ddlStyleCategory.SelectedValue, Resource.ReturnList, "Template_Style_Manage.aspx?folder=" + ddlStyleCategory.SelectedValue);
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            string path_file;
            string old_path_file;
            // Both names are resolved in the selected category; the new name has its dots removed,
            // as in btnAdd.
            path_file = GetStyleFile(ddlStyleCategory.SelectedValue, txtTitle.Text.Replace(".", ""));
            old_path_file = GetStyleFile(ddlStyleCategory.SelectedValue, id);
            // An existing file is only a conflict when it is not the file being edited, so saving
            // under the unchanged name overwrites it in place.
            if ((File.Exists(path_file) && path_file != old_path_file))
            {
                utils.JsAlert("该名称已存在，请使用其他的名字");
                return;
            }
            if ((path_file == old_path_file ))
            {
                System.IO.File.WriteAllText(path_file, ChangeStr(fckcontent.Text), System.Text.Encoding.UTF8);
            }
            else
            {
                // On a rename the new file is written before the old one is deleted, so a failed
                // write leaves the original in place.
                System.IO.File.WriteAllText(path_file, ChangeStr(fckcontent.Text), System.Text.Encoding.UTF8);
                if (File.Exists(old_path_file))
                    File.Delete(old_path_file);
            }


            // The redirect reopens edit mode with the new name as id, URL-encoded, so the next
            // load reads the renamed file.
            utils.ShowSuccess(Resource.GoOnEdit, "Template_Style_Operate.aspx?path=" + path + "&name=" + System.Web.HttpUtility.UrlEncode(tplname) + "&id=" + System.Web.HttpUtility.UrlEncode(txtTitle.Text.Replace(".", "")) + "&folder=" + ddlStyleCategory.SelectedValue , Resource.ReturnList, "Template_Style_Manage.aspx?folder=" + ddlStyleCategory.SelectedValue);

        }


        /// <summary>
        /// Returns the full path of name.html in template/{path}/Style/{category}. It throws an
        /// HTTP 400 error if path or category resolves outside template/, or if name resolves
        /// outside that style folder; for example, name "../x" lands one folder up and is rejected.
        /// </summary>
        private string GetStyleFile(string category, string name)
        {
            // Both prefixes end in a separator, so a folder such as Style/MSX cannot pass as lying
            // inside Style/MS.
            string root = Path.GetFullPath(Server.MapPath("../template/")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string styleDir = Path.GetFullPath(Server.MapPath("../template/" + path + "/Style/" + category)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string file = Path.GetFullPath(Path.Combine(styleDir, name + ".html"));
            if (!styleDir.StartsWith(root, StringComparison.OrdinalIgnoreCase) || !file.StartsWith(styleDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new HttpException(400, "Invalid style path.");
            }
            // The style folder is created on every call, including reads, so the returned path
            // always lies in an existing directory.
            Directory.CreateDirectory(styleDir);
            return file;
        }

        private NoticeInfo GetInfo()
        {
            NoticeInfo info = new NoticeInfo();
            return info;
        }




        protected void ddlStyleCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            displayall();
            // Shows only the button whose id matches the new selection; for example, GS shows
            // button_gs.
            System.Web.UI.Control tmpButton = this.Page.FindControl("button_" + ddlStyleCategory.SelectedValue.ToLower());
            tmpButton.Visible = true;
        }

        /// <summary>
        ///  转换字符串
        /// </summary>
        private string ChangeStr(string content)
        {
            // Undoes editor escaping: doubled single quotes become one, encoded <# and #> markers
            // become real ones on their own lines, and &quot; becomes a quote. For example,
            // "&lt;#x#&gt;" becomes "\r\n<#x#>\r\n".
            content = content.Replace("''", "'");
            content = content.Replace("&lt;#", "\r\n<#");
            content = content.Replace("#&gt;", "#>\r\n");
            content = content.Replace("&quot;", "\"");
            return content;
        }
    }
}
