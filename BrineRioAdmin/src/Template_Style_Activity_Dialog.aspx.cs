/*
 * Activity style dialog page that derives from System.Web.UI.Page; its Page_Load is empty, so it
 * does no work of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BrineRio.Admin
{
    public partial class Template_Style_Activity_Dialog : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
