/*
 * Code-behind for a dialog page derived directly from System.Web.UI.Page, with an empty load
 * handler.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace BrineRio.Admin
{
    public partial class Template_Style_FormInfo_Dialog : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
