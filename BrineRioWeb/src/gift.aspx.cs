/*
 * Page class for the gift page; it adds nothing to TplPage, and its constructor has an empty body.
 */
namespace BrineRio.Web
{
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using BrineRio.Entity;

    public class gift : BrineRio.Web.UI.TplPage
    {
        public gift()
        {
            
        }
        
    }
}
