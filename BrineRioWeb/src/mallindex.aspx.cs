/*
 * Page class for the mall index; it relies entirely on TplPage and has an empty constructor.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Web
{
    public class mallindex : BrineRio.Web.UI.TplPage
    {
        public mallindex()
        {
           
        }
    }
}
