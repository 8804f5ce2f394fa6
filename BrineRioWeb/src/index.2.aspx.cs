/*
 * Page class that adds no data or logic to TplPage.
 */
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
namespace BrineRio.Web
{
    public class snatchindex: BrineRio.Web.UI.TplPage
    {
        public snatchindex()
        {
        }
    }

}
