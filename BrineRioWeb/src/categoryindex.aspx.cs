/*
 * Page class with an empty constructor, so all of its behavior comes from TplPage.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using BrineRio.Common;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace BrineRio.Web
{
    public class categoryindex : TplPage
    {
        public categoryindex()
        {
        }
    }
}
