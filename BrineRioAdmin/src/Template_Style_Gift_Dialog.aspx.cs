/*
 * Code-behind for the gift style dialog. It declares the head and form controls and the Profile
 * and ApplicationInstance accessors. Its empty load handler performs no login check or binding,
 * and IRequiresSessionState requests read-write session state.
 */
using System;

using System.Xml.XPath;
using System.Security.Cryptography;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;

using BrineRio.Common;
using BrineRio.Web;
using BrineRio.Config;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using BrineRio.Template;

namespace BrineRio.Admin
{
    public partial class Template_Style_Gift_Dialog : AdminPage, IRequiresSessionState
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected DefaultProfile Profile
        {
            // The cast throws InvalidCastException if the profile object is not a DefaultProfile.
            get { return (DefaultProfile)Context.Profile; }
        }
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
    }
}
