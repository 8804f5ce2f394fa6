/*
 * Reads the closed-site notice text and the logo file from the base configuration in the database.
 * The logo is prefixed with the virtual path from BaseConfigInfoProvider. The class derives
 * directly from Page rather than TplPage.
 */
using System.Text;
using System.Web;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Config.Provider;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Payment;

namespace BrineRio.Web
{
    public class close : System.Web.UI.Page
    {
        public StringBuilder templateBuilder = new StringBuilder();
        public string content = string.Empty;
        public string logo = string.Empty;
        public close()
        {
            BrineRio.Entity.BaseConfig config = DatabaseProvider.GetInstance().ReadBaseConfig();
            this.content = config.CloseContent;
            BaseConfigInfo baseConfig = BaseConfigInfoProvider.GetRealBaseConfig();
            logo = baseConfig.VirtualPath + config.Logo;
        }
    }
}
