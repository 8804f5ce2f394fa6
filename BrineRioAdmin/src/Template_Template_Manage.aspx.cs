/*
 * Runs the admin page for the template list: every template record is bound to a DataList, and the
 * buttons act on the template whose ID the client puts into the CheckedIDS hidden field. Packing
 * writes the template's ads as a text file inside the template folder, then zips that folder into
 * temp for download. Loading marks the chosen template as the only loaded one, writes its folder
 * name into the BrineRio.Config XML, resets the base config and builds a page for each HTML file
 * of the template. Every action except the redirects records an admin log entry.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Resources;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Config;
using BrineRio.Config.Provider;
using BrineRio.Template;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
  /// <summary>
  /// Template_Template_Manage
  /// </summary>
  public class Template_Template_Manage : AdminPage
  {
    protected ManageHeader ManageHeader1;

    protected LinkButton btnAdd;

    protected LinkButton LinkButton3;

    protected LinkButton btnLoad;

    protected LinkButton LinkButton1;

    protected LinkButton LinkButton2;

    protected LinkButton btnDel;

    protected DataList GridViewShow;

    /// <summary>
    /// Holds the selected template's ID; the non-redirect handlers read it, and the edit buttons
    /// pass it on as the id query value.
    /// </summary>
    protected HiddenField CheckedIDS;

    protected HiddenField PageIndex;

    protected HiddenField MaxPageIndex;

    protected UserControl Alert;

    protected UserControl PageBottom1;

    protected HtmlForm form1;

    /// <summary>
    ///  Page_Load
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void Page_Load(object sender, EventArgs e)
    {
      IsLogin();
      if (!IsPostBack)
      {
        BindData();
      }
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    private void BindData()
    {
      DataView dv = DatabaseProvider.GetInstance().GetTemplateAll().DefaultView;
      GridViewShow.DataSource = dv;
      GridViewShow.DataBind();
    }

    /// <summary>
    /// Handles the Click event of the btnAdd control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
      Response.Redirect("Template_Template_Operate.aspx");
    }

    /// <summary>
    /// 打包模板
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void btnZip_Click(object sender, EventArgs e)
    {
      //获取模板文件夹名
      string ID = CheckedIDS.Value;
      // Rows[0] requires the ID to match a template; its path column is the folder name under
      // Template.
      DataTable dt = DatabaseProvider.GetInstance().GetTemplateById(ID);
      string dir = dt.Rows[0]["path"].ToString();
      string tplname = Server.MapPath("../Template/" + dir + "/");
      string deleteFile = Server.MapPath("../temp/" + dir + ".zip");
      // The ads file is written inside the template folder before zipping, so it is included in
      // the package.
      string adssql = Server.MapPath("../Template/" + dir + "/adssql.sql");//广告数据
      StringBuilder sb = new StringBuilder();
      dt = DatabaseProvider.GetInstance().GetAdsByTplName(dir);
      for (int j = 0; j < dt.Rows.Count; j++)
      {
        // Each ad becomes eight single-quoted, comma-separated fields; only Name, Remark and
        // QueryArray have their quotes doubled, so a name like Top's banner is written as 'Top''s
        // banner'.
        sb.Append("'" + dt.Rows[j]["Name"].ToString().Replace("'", "''") + "','" + dt.Rows[j]["Mark"].ToString() + "','" + dt.Rows[j]["PicWidth"].ToString() + "','" + dt.Rows[j]["PicHeight"].ToString() + "','" + dt.Rows[j]["Remark"].ToString().Replace("'", "''") + "','" + dt.Rows[j]["AdsType"].ToString() + "','" + dt.Rows[j]["QueryArray"].ToString().Replace("'", "''") + "','" + dt.Rows[j]["OrderID"].ToString() + "'");
        // "|" goes only between rows: two ads give "row1|row2", and no ads give an empty file that
        // still overwrites any earlier one.
        if (j != dt.Rows.Count - 1) sb.Append("|");
      }
      File.WriteAllText(adssql, sb.ToString());
      // The archive is written to temp as <folder>.zip, the same path the success message links
      // to.
      ZipClass.Zip(tplname, deleteFile, "");
      RecordAdminLog("Zip", "ID={" + ID + "}");
      utils.ShowSuccess(Resources.Resource.DownloadTplPackage, "../temp/" + dir + ".zip", Resources.Resource.ReturnList, "Template_Template_Manage.aspx");
    }

    /// <summary>
    /// 编辑模版
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void btnEdit_Click(object sender, EventArgs e)
    {
      Response.Redirect("Template_Page_Manage.aspx?id=" + CheckedIDS.Value);
    }

    /// <summary>
    /// 修改模板
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void btnEditTpl_Click(object sender, EventArgs e)
    {
      Response.Redirect("Template_Template_Operate.aspx?id=" + CheckedIDS.Value);
    }

    /// <summary>
    /// 加载模板
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void btnLoad_Click(object sender, EventArgs e)
    {
      // The reset comes before the load so that only the chosen template stays marked as loaded.
      DatabaseProvider.GetInstance().ResetTemplateAll();//先重置为未加载
      DatabaseProvider.GetInstance().LoadTemplateById(CheckedIDS.Value);//再加载

      string ID = CheckedIDS.Value;
      DataTable dt = DatabaseProvider.GetInstance().GetTemplateById(ID);
      string path = dt.Rows[0]["path"].ToString();
      //写进模板配置系的模板路径
      string file = Server.MapPath("../BrineRio.Config");
      System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
      // With no resolver, external entities or DTDs referenced by the config file are not fetched
      // while loading.
      doc.XmlResolver = null;
      doc.Load(file);

      // SelectSingleNode returns null if the BaseConfigInfo/TemplatePath node is absent, and the
      // assignment then throws.
      System.Xml.XmlNode currnode = doc.SelectSingleNode("BaseConfigInfo/TemplatePath");
      currnode.InnerText = path;
      doc.Save(file);
      //更新基础配置信息
      BaseConfigs.ResetConfig();
      //生成相应的页面
      CreateCacheFile(path);
      RecordAdminLog("Load", "ID={" + CheckedIDS.Value + "}");
      utils.JsAlert(Resources.Resource.LoadTplSuccess, "Template_PictureSize_Manage.aspx");
    }

    //生成缓存
    private void CreateCacheFile(string path)
    {
      // Page templates are read from template/<folder>/page; nothing is built if that folder is
      // missing.
      path = Server.MapPath("../template/" + path + "/page");
      DirectoryInfo PathURL = new DirectoryInfo(path);
      if (PathURL.Exists)
      {
        string[] fileName = Directory.GetFiles(path);
        foreach (string fn in fileName)
        {
          // The test runs on the lowercased full path, so "Index.HTML" is built as page "index".
          if (fn.ToLower().IndexOf(".html") != -1)
          {
            CreateAspx(Path.GetFileName(fn).ToLower().Replace(".html", ""));
          }
        }

      }
    }
    //创建缓存
    private void CreateAspx(string pageName)
    {
      string TemplatePath, VirtualPath, ViewMode = string.Empty;
      // Config is read again for each page, so it is fetched once per HTML file.
      BaseConfigInfo XmlConfigInfo = BaseConfigInfoProvider.GetRealBaseConfig();
      //执行批量创建
      XTemplate TplClass = new XTemplate();
      TemplatePath = XmlConfigInfo.TemplatePath;//当前使用模板
      VirtualPath = XmlConfigInfo.VirtualPath;
      ViewMode = XmlConfigInfo.ViewMode;

      // These folders are fixed and relative to the admin folder: temp, template and cache.
      TplClass.AspxPath = "../temp";
      TplClass.TplPath = "../template";
      TplClass.TplName = TemplatePath;
      TplClass.HtmlPath = "../cache";
      TplClass.WebUrl = VirtualPath;
      TplClass.CacheTime = 0;
      TplClass.ViewMode = ViewMode;
      TplClass.CreateTpl(pageName);
    }


    /// <summary>
    /// 删除模板
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void btnDel_Click(object sender, EventArgs e)
    {
      string ID = CheckedIDS.Value;
      // The log entry and alert follow the delete call without any check of its result.
      DatabaseProvider.GetInstance().DeleteTemplate(ID);
      RecordAdminLog("Del", "ID={" + ID + "}");
      utils.JsAlert(Resources.Resource.DeleteTplFolder, "Template_Template_Manage.aspx");
    }

    /// <summary>
    /// LoadStatus
    /// </summary>
    /// <param name="str">string</param>
    /// <returns>string</returns>
    public static string LoadStatus(string str)
    {
      string TempStr = "";
      switch (str)
      {
        case "0":
          TempStr = "<font color=red>未加载</font>";
          break;
        default:
          TempStr = "<b><font color=green>已加载</font></b>";
          break;
      }
      return TempStr;
    }
  }
}
