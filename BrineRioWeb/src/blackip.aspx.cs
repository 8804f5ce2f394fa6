/*
 * Loads the site's CloseContent text and a logo path into public fields when the page is
 * constructed; this page derives from System.Web.UI.Page, not TplPage.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Config;
using BrineRio.Config.Provider;



namespace BrineRio.Web
{
    public partial class blackip : System.Web.UI.Page
    {
        public StringBuilder templateBuilder = new StringBuilder();
        public string content = string.Empty;
        public string logo = string.Empty;
        public blackip()
        {
            BaseConfig config = DatabaseProvider.GetInstance().ReadBaseConfig();
            this.content = config.CloseContent;
            BaseConfigInfo info = BaseConfigInfoProvider.GetRealBaseConfig();
            // The virtual path comes from BaseConfigInfoProvider, not from BaseConfig, and is
            // prefixed directly to the Logo value.
            logo = info.VirtualPath + config.Logo;
        }
    }
}
