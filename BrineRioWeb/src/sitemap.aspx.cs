using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Web.UI;


namespace BrineRio.Web
{
    public partial class sitemap : BrineRio.Web.UI.TplPage
    {
    }
}
