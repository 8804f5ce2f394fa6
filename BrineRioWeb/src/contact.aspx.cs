/*
 * Contact page class that adds no data or logic of its own to TplPage.
 */
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
namespace BrineRio.Web
{
    public class contact : BrineRio.Web.UI.TplPage
    {
        public contact()
        {
        }
    }

}
