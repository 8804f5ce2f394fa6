/*
 * Declares a TplPage-derived page whose only behavior is calling the inherited verifyVersion from
 * its constructor, so that call runs whenever the page is created.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Config;
using BrineRio.Entity;
using BrineRio.Config.Provider;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
	public class advancedsearch : TplPage
	{
        public advancedsearch()
        {
            this.verifyVersion();
        }
	}
}
