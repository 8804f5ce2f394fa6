/*
 * Code-behind for a guide style dialog with an empty Page_Load, so output comes from its markup
 * and the AdminPage base; the class only adds typed accessors for the request's profile and
 * application instance.
 */
using BrineRio.Data;
using BrineRio.Config;
using BrineRio.Entity;
using System;

namespace BrineRio.Admin
{
	/// <summary>
    /// Template_Style_Guide_Dialog 的摘要说明。
	/// </summary>
    public class Template_Style_Guide_Dialog : BrineRio.Web.UI.AdminPage
	{
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
	}
}
