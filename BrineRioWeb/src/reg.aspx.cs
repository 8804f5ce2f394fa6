/*
 * Page class whose constructor is empty; it adds nothing to TplPage.
 */
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
namespace BrineRio.Web
{
    public class reg : BrineRio.Web.UI.TplPage
    {
        public reg()
        {

        }
    }

}
