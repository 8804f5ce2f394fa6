/*
 * Builds the create or edit dialog for a category-link label. On first load it lists the selected
 * template's style files into a repeater. On every request it fills a set of public strings,
 * either from the label text passed in the "t" query value or from fixed defaults. The label text
 * is a run of Name$Value pairs ended by ┆ or }, and GetProperty pulls one value out of it by name.
 * BindData runs only outside postbacks while BindShow runs each time, so the public strings are
 * rebuilt on every request.
 */
using System;
using System.IO;
using System.Data;
using System.Text.RegularExpressions;
using System.Resources;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
  /// <summary>
  /// Template_Lable_Category_Link_Dialog
  /// </summary>
  public class Template_Lable_Category_Link_Dialog : System.Web.UI.Page
  {
    protected HtmlHead Head1;

    protected Repeater MallsTyleOptions;

    protected Repeater MallsDataOptions;

    protected HtmlForm form1;

    /// <summary>
    /// Name of the selected template folder, set by BindData and used only to build the style
    /// folder path.
    /// </summary>
    private string path = string.Empty;

    /// <summary>
    /// Raw label text from the "t" query value; it is empty when the value is absent, which sends
    /// BindShow into its create branch.
    /// </summary>
    private string txt = string.Empty;

    /// <summary>
    /// These public strings start empty and are assigned only by BindShow; a property missing from
    /// the label text leaves its field as an empty string.
    /// </summary>
    public string Count = string.Empty;

    public string OutStyle = string.Empty;

    public string LabelCss = string.Empty;

    public string StyleName = string.Empty;

    public string ImgLength = string.Empty;

    public string OrderField = string.Empty;

    public string OrderDirection = string.Empty;

    public string JsViewType = string.Empty;

    public string WaitNum = string.Empty;

    public string HeightNum = string.Empty;

    public string TitleLength = string.Empty;

    public string CategoryType = string.Empty;

    public string CategoryIndex = string.Empty;

    public string TypeIndex = string.Empty;

    public string ProductDate = string.Empty;

    public string StartNum = string.Empty;

    public string TableWidth = string.Empty;

    public string TableWidthType = string.Empty;

    public string TableCount = string.Empty;

    public string ShortContentLength = string.Empty;

    public string DateFormat = string.Empty;

    public string WidthNum = string.Empty;

    public string Marquee = string.Empty;

    public string MarqueeSpeed = string.Empty;

    public string MarqueeHeight = string.Empty;

    public string IsNewWindow = string.Empty;

    public string PageCount = string.Empty;

    public string PageSyle = string.Empty;

    public string ButtonValue = string.Empty;

    public string TitleName = string.Empty;

    public string LabelType = string.Empty;

    /// <summary>
    ///  Page_Load
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void Page_Load(object sender, EventArgs e)
    {
      new AdminPage().IsLogin();
      txt = Request.QueryString["t"] == null ? "" : Request.QueryString["t"];
      if (!IsPostBack)
      {
        BindData();
      }
      // BindShow also runs on postbacks, so the fields are refilled from the query value on every
      // request.
      BindShow();
    }

    /// <summary>
    /// 绑定信息
    /// </summary>
    private void BindShow()
    {
      if (txt != "")
      {
        // Each lookup scans the whole label text: with "Loop$10┆输出格式$out_Table}", Count becomes
        // "10" and OutStyle becomes "out_Table".
        Count = GetProperty("Loop", txt);
        OutStyle = GetProperty("输出格式", txt);
        LabelCss = GetProperty("标签样式", txt);
        StyleName = GetProperty("引用样式", txt);
        ImgLength = GetProperty("缩略图宽高", txt);
        OrderField = GetProperty("排列字段", txt);
        OrderDirection = GetProperty("排列方式", txt);
        JsViewType = GetProperty("展示效果", txt);
        WaitNum = GetProperty("滚动间隔", txt);
        HeightNum = GetProperty("滚动高度", txt);
        TitleLength = GetProperty("标题数", txt);
        CategoryType = GetProperty("分类", txt);
        CategoryIndex = GetProperty("分类序列", txt);
        TypeIndex = GetProperty("分类类型", txt);
        ProductDate = GetProperty("多少天", txt);
        StartNum = GetProperty("开始序号", txt);
        TableWidth = GetProperty("标签宽度", txt);
        TableCount = GetProperty("排列数", txt);
        ShortContentLength = GetProperty("简介长度", txt);
        DateFormat = GetProperty("日期格式", txt);
        WidthNum = GetProperty("滚动宽度", txt);
        Marquee = GetProperty("滚动方向", txt);
        MarqueeSpeed = GetProperty("滚动速度", txt);
        MarqueeHeight = GetProperty("滚动高度", txt);
        IsNewWindow = GetProperty("打开窗口", txt);
        PageSyle = GetProperty("分页样式", txt);
        ButtonValue = "确定修改此标签";
        TitleName = "通用常规标签编辑修改";
        if (txt.ToLower().IndexOf("classmall") == -1)
        {
          LabelType = "showHiddenField(1);";
        }
        else
        {
          LabelType = "showHiddenField(1);";
        }
      }
      else
      {
        // Without label text only these fields get defaults; all others stay empty.
        Count = "10";
        OutStyle = "out_Table";
        LabelCss = "classname";
        ImgLength = "90*90";
        JsViewType = "";
        TitleLength = "30";
        TableWidth = "100%";
        TypeIndex = "1";
        TableCount = "2";
        IsNewWindow = "1";
        ButtonValue = "确定创建此标签";
        TitleName = "通用常规标签创建";
      }
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void BindData()
    {
      path = DatabaseProvider.GetInstance().GetSelectedTemplate();
      // Style files come from template/<selected folder>/Style/MS, relative to the admin folder.
      DirectoryInfo folderinfo = new DirectoryInfo(Server.MapPath("../template/" + path + "/Style/MS"));
      DataTable tpltable = new DataTable("TplTable");
      // If the folder is missing, the table gets no column and no rows, and the repeater binds to
      // an empty view.
      if (folderinfo.Exists)
      {
        FileSystemInfo[] fileSystemInfo = folderinfo.GetFileSystemInfos();
        tpltable.Columns.Add("Name", typeof(string));
        for (int i = 0; i < fileSystemInfo.Length; i++)
        {
          // Subdirectories are not FileInfo, so the cast yields null and they are skipped.
          FileInfo file = fileSystemInfo[i] as FileInfo;
          if (file != null)
          {
            DataRow dr = tpltable.NewRow();
            // Replace strips every ".html" in the name, so "list.html" shows as "list"; files with
            // other extensions keep their full name.
            dr["Name"] = fileSystemInfo[i].Name.Replace(".html", "");
            tpltable.Rows.Add(dr);
            tpltable.AcceptChanges();
          }
        }
      }
      DataView MyDV = tpltable.DefaultView;
      MallsTyleOptions.DataSource = MyDV;
      MallsTyleOptions.DataBind();
    }

    /// <summary>
    /// 根据属性获取属性值
    /// </summary>
    /// <param name="PropertyName">属性</param>
    private string GetProperty(string PropertyName, string content)
    {
      // The name goes into the pattern unescaped and is matched case-insensitively. The captured
      // value runs from after "$" up to the next ┆ or }, or to the end of the text, and only the
      // first occurrence counts.
      Match reg = new Regex(PropertyName + "\\$([^┆\\}]*)", RegexOptions.IgnoreCase).Match(content);
      // A missing property yields an empty string on either branch, since an unmatched group also
      // converts to "".
      if (reg.Groups.Count == 1)
      {
        return "";
      }
      else
        return reg.Groups[1].ToString();
    }
  }
}
