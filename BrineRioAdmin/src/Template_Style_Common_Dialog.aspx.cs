/*
 * Declares the head and form controls of a page derived from AdminPage, with a load handler that
 * does nothing, so this class reads and binds no data.
 */
using System;
using System.Resources;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
  /// <summary>
  ///  Template_Style_Common_Dialog
  /// </summary>
  public class Template_Style_Common_Dialog : AdminPage
  {
    protected HtmlHead Head1;

    protected HtmlForm form1;

    /// <summary>
    /// 页面加载事件
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void Page_Load(object sender, EventArgs e)
    { }
  }
}
