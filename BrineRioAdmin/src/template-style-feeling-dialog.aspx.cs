/*
 * Code-behind for an admin dialog page derived from AdminPage; its load handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class Template_Style_Feeling_Dialog : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
