/*
 * Creates or edits HTML page files under Page in the template folder named by the path query
 * value. Without an id the request is an add: the drop-down offers each page listed in
 * config/PageRole.xml whose file does not exist yet, and btnAdd_Click writes either that page or
 * one with a custom name. With an id, BindData loads id.html into the editor and FormatStatus
 * switches the form to edit mode, after which btnEdit_Click tidies the editor output and
 * overwrites the file. Both save paths pass the content through ChangeStr, and file names pass
 * through SafeName.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using BrineRio.Config;
using BrineRio.Config.Provider;
using System.Text.RegularExpressions;
using System.IO;

namespace BrineRio.Admin
{
    public partial class Template_Page_Operate : AdminPage
    {

        /// <summary>
        /// Page file name without its extension; "0" means the form is in add mode.
        /// </summary>
        public string id = string.Empty;
        public string path = string.Empty;
        public string tplname = string.Empty;
        /// <summary>
        /// BaseConfigPath and TrueUrl are combined in btnEdit_Click to recognise the exact base tag
        /// it strips out.
        /// </summary>
        public string BaseConfigPath = string.Empty;
        public string TrueUrl = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin();

            //获取详细配置信息
            BaseConfigInfo configInfo = BaseConfigInfoProvider.GetRealBaseConfig();
            BaseConfigPath = configInfo.VirtualPath;
            TrueUrl = utils.GetTrueUrl();

            // For example, an id of "../a" becomes "a" after SafeName.
            id = Request.QueryString["id"] == null ? "0" : SafeName(Request.QueryString["id"]);
            path = Request.QueryString["path"] == null ? "" : SafeName(Request.QueryString["path"]);
            // tplname is not filtered; it is only carried back in the success links.
            tplname = Request.QueryString["name"] == null ? "" : Request.QueryString["name"];

            if (!IsPostBack)
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Server.MapPath("../config/PageRole.xml"));
                // The second top-level node is taken as the root, so PageRole.xml must have
                // exactly one node, such as a declaration, before its root element.
                XmlNode root = xmlDoc.ChildNodes[1];
                for (int i = 0; i < root.ChildNodes.Count; i++)
                {
                    // Each entry's first child is its display name and its second child is its
                    // file name; an entry "Home" with file "index" becomes the item "Home (index)"
                    // with value "index" and is left out if index.html already exists.
                    if (!System.IO.File.Exists(Server.MapPath("../Template/" + path + "/Page/" + root.ChildNodes[i].ChildNodes[1].InnerText + ".html")))
                        ddlPage.Items.Add(new ListItem(root.ChildNodes[i].ChildNodes[0].InnerText + " (" + root.ChildNodes[i].ChildNodes[1].InnerText + ")", root.ChildNodes[i].ChildNodes[1].InnerText));
                }

                //判断是否为添加
                if (id != "0")
                {
                    BindData();
                    FormatStatus();
                }
            }
        }

        /// <summary>
        /// 状态设置
        /// </summary>
        private void FormatStatus()
        {
            btnAdd.Visible = false;
            btnEdit.Visible = true;
            PageType.Visible = false;
            SelectPage.Visible = false;
            SelfPage.Style["display"] = "";
            txtTitle.Text = id;
            txtTitle.Enabled = false;
        }


        private void BindData()
        {
            //绑定文章内容
            string fileName = Server.MapPath("../template/" + path + "/Page/" + id + ".html");
            string content = System.IO.File.ReadAllText(fileName);
            fckcontent.Text = content;
            fckcontent.FullPage = "true";
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Starts from the posted drop-down value; custom pages replace this path below.
            string fileName = Server.MapPath("../template/" + path + "/Page/" + SafeName(Request.Form["ddlPage"]) + ".html");
            if (Request.Form["PageType"] == "0")
            {
                // The alert fires only when both the selected value and the posted value are
                // empty.
                if (ddlPage.SelectedValue.Trim() == "" && string.IsNullOrEmpty(Request.Form["ddlPage"]))
                {
                    utils.JsAlert("默认页面名称不能为空");
                    return;
                }
            }
            else if (Request.Form["PageType"] == "1")
            {
                if (txtTitle.Text.Trim() == "" && string.IsNullOrEmpty(Request.Form["ddlPage"]))
                {
                    utils.JsAlert("自定义页面名称不能为空");
                    return;
                }
            }
            if (Request.Form["PageType"] == "1")
            {
                //判断自动输入页面的后缀名
                fileName = Server.MapPath("../template/" + path + "/Page/" + SafeName(txtTitle.Text).Replace(".", "") + ".html");
            }
            // Existing pages are never overwritten by an add; the user is told and nothing is
            // written.
            if (System.IO.File.Exists(fileName))
                { utils.JsAlert("该页面已经存在"); return; }
            else
            {
                System.IO.File.WriteAllText(fileName, ChangeStr(fckcontent.Text));
            }
            utils.ShowSuccess(Resources.Resource.GoOnADD, "Template_Page_Operate.aspx?path=" + path + "&name=" + tplname, Resources.Resource.ReturnList, "Template_Page_Manage.aspx");
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            string fckcontent = this.fckcontent.Text;
            // Matches the first header-keyword placeholder of the form {web_..._suffix}; the
            // middle part may not contain an underscore.
            Regex reg = new Regex(@"\{web_([^_]*)_通用头部关键字\}", RegexOptions.IgnoreCase);
            string keywords = reg.Match(this.fckcontent.Text).Groups[0].ToString();
            if (keywords != "")
            {
                // Every copy of the placeholder is removed here, and the line after the base-tag
                // removal puts one copy back straight after <head>; with no match, keywords is
                // empty and that insert changes nothing.
                fckcontent = fckcontent.Replace(keywords, "");
            }

            // Only a base tag in exactly this form, pointing at this template folder, is removed.
            fckcontent = fckcontent.Replace("<base href=\"" + this.TrueUrl + this.BaseConfigPath + "template/" + path + "/\" />", "");
            fckcontent = fckcontent.Replace("<head>", "<head>" + keywords);
            fckcontent = fckcontent.Replace("<title></title>", "");

            fckcontent = ChangeStr(fckcontent);
            // Edit mode always writes to the file named by id, since the title box is disabled in
            // this mode.
            System.IO.File.WriteAllText(Server.MapPath("../template/" + path + "/Page/" + id + ".html"), fckcontent.Replace("''", "\'"));
            utils.ShowSuccess(Resources.Resource.GoOnEdit, "Template_Page_Operate.aspx?path=" + path + "&name=" + tplname + "&id=" + id, Resources.Resource.ReturnList, "Template_Page_Manage.aspx");
        }

        private NoticeInfo GetInfo()
        {
            NoticeInfo info = new NoticeInfo();

            return info;
        }

        /// <summary>
        /// The replacements run in order: "/", then "\", then ".."; for example, "..\\x/y" becomes
        /// "xy".
        /// </summary>
        internal static string SafeName(string name)
        {
            if (name == null)
                return "";
            return name.Replace("/", "").Replace("\\", "").Replace("..", "");
        }

        /// <summary>
        /// Converts editor-escaped text back to template markup; for example,
        /// "&amp;lt;#tag#&amp;gt;" becomes a line break, "&lt;#tag#&gt;", and another line break.
        /// </summary>
        private string ChangeStr(string content)
        {
            content = content.Replace("''", "'");
            content = content.Replace("&lt;#", "\r\n<#");
            content = content.Replace("#&gt;", "#>\r\n");
            content = content.Replace("&quot;", "\"");
            return content;
        }
    }
}
