/*
 * Template page with no logic of its own: all behaviour comes from TplPage.
 */
using System.Web;
using BrineRio.Config;
using BrineRio.Config.Provider;
namespace BrineRio.Web
{
    public class cartinfo : BrineRio.Web.UI.TplPage
    {
        public cartinfo()
        {
        }
    }
}
