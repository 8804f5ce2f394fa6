/*
 * Home page whose constructor only calls the base class's verifyVersion; all other output comes
 * from TplPage and the markup.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BrineRio.Config;
using BrineRio.Common;
using BrineRio.Config.Provider;
using BrineRio.Data;
using BrineRio.Entity;

using BrineRio.Web.UI;

namespace BrineRio.Web
{
    public partial class index : BrineRio.Web.UI.TplPage
    {
        public index()
        {
            base.verifyVersion();
        }

   
    }
}
