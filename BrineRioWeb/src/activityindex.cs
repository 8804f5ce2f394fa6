/*
 * Page class that sets up its path info on construction with id "0", an empty second argument and
 * "activityindex.aspx".
 */
using System.Web;
namespace BrineRio.Web
{
    public class activityindex : BrineRio.Web.UI.TplPage
    {
        public activityindex()
        {
            this.InitPathStr("0", "", "activityindex.aspx");
        }
    }
}
