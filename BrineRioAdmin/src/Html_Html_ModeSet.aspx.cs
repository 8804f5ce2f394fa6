/*
 * Two admin pages for the site's page output mode and the generated page files. Html_Html_ModeSet
 * reads ViewMode and CacheTime from the BrineRio.Config XML and shows one of three help panels for
 * the chosen mode. On confirm it writes both values back, deletes the selected template's temp
 * folder, switches public page links and regenerates every .html page of the template through
 * XTemplate. Html_Html_ClearCache lists the files in that template's page folder with their size
 * in kilobytes. It then regenerates the pages whose names arrive in a comma-separated hidden
 * field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Template;
using System.Xml;
using System.IO;
using Sample.Web.UI.Compatibility;
using BrineRio.Common;
using BrineRio.Web.UI;
using BrineRio.Config.Provider;

namespace BrineRio.Admin
{
    /// <summary>
    ///模式介绍
    /// </summary>
    public class Html_Html_ModeSet : AdminPage
    {
        protected HtmlHead Head1;
        protected ManageHeader PageHead;
        protected Label lblModeSet;
        protected DropDownList ddlMode;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected Label lblCacheTime;
        protected TextBox txtCacheTime;
        /// <summary>
        /// ASPX, HTML and REWRITE are the per-mode panels, and ShowSetMode keeps exactly one of
        /// them visible.
        /// </summary>
        protected HtmlGenericControl ASPX;
        protected HtmlGenericControl HTML;
        protected HtmlGenericControl REWRITE;
        protected Button btnConfirm;
        protected Label lblShowSuccess;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        /// <summary>
        /// page_load事件
        /// </summary>
        /// <param name="sender">sender事件</param>
        /// <param name="e">e事件</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // On a postback the dropdown and text box keep their posted values, so binding again
            // here would overwrite what the user just chose.
            if (!IsPostBack)
            {
                BindData();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // The config file sits one folder above this page, and btnConfirm_Click maps the same
            // path when it saves.
            string strConfigPath = Server.MapPath("../BrineRio.Config");
            XmlDocument xdoc = new XmlDocument();
            // Clearing the resolver keeps XmlDocument from fetching external DTDs or entities the
            // file might reference.
            xdoc.XmlResolver = null;
            xdoc.Load(strConfigPath);
            // If either node is missing, SelectSingleNode returns null and reading InnerText
            // throws, so the page fails to load.
            string strViewMode = xdoc.SelectSingleNode("BaseConfigInfo/ViewMode").InnerText;
            txtCacheTime.Text = xdoc.SelectSingleNode("BaseConfigInfo/CacheTime").InnerText;
            DataView dv = DatabaseProvider.GetInstance().GetMenuByCode("SiteMode").DefaultView;
            utils.BindSelect(ddlMode, dv, Resources.Resource.PleaseSelect, "", "Name", "Code", strViewMode);
            // Lowercasing lets a stored value such as "HTML" match the lowercase switch labels in
            // ShowSetMode.
            ShowSetMode(strViewMode.ToLower());
        }
        /// <summary>
        /// 改变模式
        /// </summary>
        /// <param name="sender">sender事件</param>
        /// <param name="e">e事件</param>
        protected void ddlMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This is lowercased the same way as in BindData, so a selection and a stored value
            // map to the same panel.
            string strMode = ddlMode.SelectedValue.ToLower();
            ShowSetMode(strMode);
        }
        /// <summary>
        /// 显示设置模式
        /// </summary>
        /// <param name="strMode"></param>
        private void ShowSetMode(string strMode)
        {
            // Every branch hides lblShowSuccess, so a message from an earlier save disappears when
            // the mode changes. The default branch covers the empty "please select" value and any
            // unknown code, and shows the same panel as "aspx".
            switch (strMode)
            {
                case "aspx":
                    ASPX.Visible = true;
                    HTML.Visible = false;
                    REWRITE.Visible = false;
                    lblShowSuccess.Visible = false;
                    break;
                case "html":
                    ASPX.Visible = false;
                    HTML.Visible = true;
                    REWRITE.Visible = false;
                    lblShowSuccess.Visible = false;
                    break;
                case "rewrite":
                    ASPX.Visible = false;
                    HTML.Visible = false;
                    REWRITE.Visible = true;
                    lblShowSuccess.Visible = false;
                    break;
                default:
                    ASPX.Visible = true;
                    HTML.Visible = false;
                    REWRITE.Visible = false;
                    lblShowSuccess.Visible = false;
                    break;
            }
        }
        /// <summary>
        ///  下一步事件
        /// </summary>
        /// <param name="sender">sender事件</param>
        /// <param name="e">e事件</param>
        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            // The selected code is saved exactly as the list supplies it, and later checks
            // lowercase it before comparing.
            string strSet = ddlMode.SelectedValue;
            // The cache time is written back as raw text, without any parsing or range check.
            string strCacheTime = txtCacheTime.Text;
            string strConfigPath = Server.MapPath("../BrineRio.Config");
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.Load(strConfigPath);
            XmlNode xnode = null;
            xnode = xdoc.SelectSingleNode("BaseConfigInfo/ViewMode");
            xnode.InnerText = strSet;
            xdoc.Save(strConfigPath);
            xnode = xdoc.SelectSingleNode("BaseConfigInfo/CacheTime");
            xnode.InnerText = strCacheTime;
            // The second save writes the file with both ViewMode and CacheTime updated.
            xdoc.Save(strConfigPath);
            // The template name serves twice: once for the temp folder to clear and once as the
            // template whose pages CreateCacheFile regenerates.
            string strTpl = DatabaseProvider.GetInstance().GetSelectedTemplate();
            string strTemplate = strTpl;
            strTpl = Server.MapPath("../temp/" + strTpl);
            DirectoryInfo di = new DirectoryInfo(strTpl);
            try
            {
                if (di.Exists)
                {
                    // This is a recursive delete, so everything previously generated under temp
                    // for this template is removed before regeneration.
                    di.Delete(true);
                }
                //根据所选链接生成链接
                if (strSet.ToLower() == "html")
                {
                    // Only "html", in any letter case, uses "MenuPage" links. Every other value,
                    // including "aspx", "rewrite" and empty, takes the else branch.
                    DatabaseProvider.GetInstance().UpdatePublicPageLink("MenuPage");
                }
                else
                {
                    DatabaseProvider.GetInstance().UpdatePublicPageLink("FlowPage");
                    string strHtml = Server.MapPath("../index.html");
                    if (File.Exists(strHtml))
                    {
                        // Outside html mode the static home page is removed if it exists.
                        File.Delete(strHtml);
                    }
                }
               
                CreateCacheFile(strTemplate);
            }
            catch
            {
                // Any exception from the delete, the link update or page generation ends up here,
                // and the message appends the temp path. The frame reload and success label below
                // still run after a failure.
                Response.Write(Resources.Resource.DeleteCacheFolderFail + strTpl);
            }
            // The left frame is reloaded so its menu picks up the changed links.
            Response.Write("<script>window.parent.frames.leftFrame.location.reload();</script>");
            lblShowSuccess.Visible = true;
        }

        /// <summary>
        /// 创建文件
        /// </summary>
        /// <param name="tpl">文件路径</param>
        #region CreateCacheFile(string tpl)
        private void CreateCacheFile(string tpl)
        {
            // If the template has no page folder, nothing is generated and no error is raised.
            string strPageFolder = Server.MapPath("../template/"+tpl+"/page");
            DirectoryInfo dirPage = new DirectoryInfo(strPageFolder);
            if (dirPage.Exists)
            {
                string[] strArrayFile = Directory.GetFiles(strPageFolder);
                foreach (string strFile in strArrayFile)
                {
                    // The match is case-insensitive and checks anywhere in the full path. For
                    // example, "Index.HTML" becomes "index.html" and then "index" before
                    // CreateAspx is called.
                    if (strFile.ToLower().IndexOf(".html") != -1)
                    {
                        CreateAspx(Path.GetFileName(strFile).ToLower().Replace(".html", ""));
                    }
                }
            }

        }
        /// <summary>
        /// 创建Aspx
        /// </summary>
        /// <param name="pageName"></param>
        private void CreateAspx(string pageName)
        {
            string strTplName = string.Empty;
            string strVIPath = string.Empty;
            string strViewMode = string.Empty;
            // The settings come from BaseConfigInfoProvider and not from the XmlDocument edited in
            // btnConfirm_Click.
            BrineRio.Config.BaseConfigInfo baseConfig = BaseConfigInfoProvider.GetRealBaseConfig();
            XTemplate xt = new XTemplate();
            strTplName = baseConfig.TemplatePath;
            strVIPath = baseConfig.VirtualPath;
            strViewMode = baseConfig.ViewMode;
            xt.AspxPath = "../temp";
            xt.TplPath = "../template";
            xt.TplName = strTplName;
            xt.HtmlPath = "../cache";
            xt.WebUrl = strVIPath;
            // The generator always receives a cache time of 0 here, whatever was entered in
            // txtCacheTime.
            xt.CacheTime = 0;
            xt.ViewMode = strViewMode;
            xt.CreateTpl(pageName);
        }
        #endregion
}


    /// <summary>
    ///清理缓存
    /// </summary>
    public class Html_Html_ClearCache : AdminPage
    {
        protected HtmlHead Head1;
        protected ManageHeader PageHead;
        protected LinkButton btnDel;
        protected LinkButton LinkButton1;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected UserControl PageBottom1;
        protected HtmlForm form1;

        /// <summary>
        /// 缓存文件目录
        /// </summary>
        public string path = string.Empty;
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">sender事件</param>
        /// <param name="e">e事件</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The path is rebuilt on every request, postbacks included, before ReadSpaceUse reads
            // it.
            path = DatabaseProvider.GetInstance().GetSelectedTemplate();
            path = Server.MapPath("../template/" + path+"/page");

            if (!IsPostBack)
            {
                ReadSpaceUse();
            }
        }
        /// <summary>
        /// 读取空间使用量
        /// </summary>
        private void ReadSpaceUse()
        {
            // If the folder does not exist, the grid is never bound and stays empty.
            DirectoryInfo dir = new DirectoryInfo(path);
            if (dir.Exists)
            {
                string[] strArrayFile = Directory.GetFiles(path);
                DataTable dt = new DataTable();
                dt.Columns.Add("Name");
                dt.Columns.Add("ID");
                dt.Columns.Add("Path");
                dt.Columns.Add("Date");
                dt.Columns.Add("Size");
                foreach (string strFile in strArrayFile)
                {
                    DataRow dr = dt.NewRow();
                    FileInfo fi = new FileInfo(strFile);
                    //文件名
                    dr["ID"] = Path.GetFileName(strFile);
                    // ID and Name both hold the bare file name, and Path holds the folder, so rows
                    // differ only by file name.
                    dr["Name"] = Path.GetFileName(strFile);
                    dr["Path"] = Path.GetFullPath(path);
                    dr["Date"] = fi.LastWriteTime;
                    // Integer division truncates the size: 1500 bytes shows as 1, and any file
                    // under 1024 bytes shows as 0.
                    dr["Size"] = fi.Length / 1024;
                    dt.Rows.Add(dr);
                }
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender">sender事件</param>
        /// <param name="e">e事件</param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            // An empty field splits into one empty entry, which fails the ".html" test below, so
            // nothing is generated.
            string[] sArray = CheckedIDS.Value.Split(',');
            string fileName = string.Empty;
            string strTplName = string.Empty;
            string strVIPath = string.Empty;
            string strViewMode = string.Empty;
            for(int i=0;i< sArray.Length;i++)
            {
                // Unlike CreateCacheFile, this check is case-sensitive. "about.html" yields
                // "about", but "about.HTML" is skipped.
                if (sArray[i].IndexOf(".html")!=-1)
                {
                    fileName = sArray[i].Replace(".html","");
                    // The configuration is read again and a new XTemplate is built for each
                    // selected file, with the same settings CreateAspx uses.
                    BrineRio.Config.BaseConfigInfo baseConfig = BaseConfigInfoProvider.GetRealBaseConfig();
                    XTemplate xt = new XTemplate();
                    strTplName = baseConfig.TemplatePath;
                    strVIPath = baseConfig.VirtualPath;
                    strViewMode = baseConfig.ViewMode;
                    xt.AspxPath = "../temp";
                    xt.TplPath = "../template";
                    xt.TplName = strTplName;
                    xt.HtmlPath = "../cache";
                    xt.WebUrl = strVIPath;
                    xt.CacheTime = 0;
                    xt.ViewMode = strViewMode;
                    xt.CreateTpl(fileName);
                }
            }
            Response.Write("<script>alert('生成成功');history.go(-1);</script>");
            // Ending the response stops the page from rendering after the script, which shows an
            // alert and steps back one entry in the browser history.
            Response.End();
        }
        /// <summary>
        /// 全部删除
        /// </summary>
        /// <param name="sender">sender事件</param>
        /// <param name="e">e事件</param>
        protected void btnDelAll_Click(object sender, EventArgs e)
        {
        }
    }
}
