/*
 * Template page with no logic of its own: all behaviour comes from TplPage.
 */
using System.Web;
namespace BrineRio.Web
{
    public class user : BrineRio.Web.UI.TplPage
    {
        public user()
        {
        }
    }
}
