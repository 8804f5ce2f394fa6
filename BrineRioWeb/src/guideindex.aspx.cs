/*
 * Page class that adds nothing to TplPage; its empty constructor leaves all setup to the base
 * class.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Web.UI;
namespace BrineRio.Web
{
    public class guideindex : TplPage
    {
        public guideindex()
        {
        }
    }
}
