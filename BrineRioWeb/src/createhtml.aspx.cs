/*
 * Template page with an empty constructor; whatever it renders comes from the TplPage base class
 * and the markup.
 */
using System.Web;
using BrineRio.Config;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
    public partial class createhtml : BrineRio.Web.UI.TplPage
    {
        public createhtml()
        {
            
        }

   
    }
}
