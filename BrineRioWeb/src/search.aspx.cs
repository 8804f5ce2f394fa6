/*
 * Search page with an empty constructor; its output comes from the TplPage base class and the
 * markup.
 */
using System.Web;
using System.Web.UI;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Config.Provider;
using BrineRio.Entity;
using System.Web.UI.WebControls;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
    public partial class search : BrineRio.Web.UI.TplPage
    {
        public search()
        {
        }
    }
}
