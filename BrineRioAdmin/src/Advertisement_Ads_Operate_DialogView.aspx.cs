/*
 * Fills three public fields on load for the dialog page: the request's host name, the selected
 * template name and the configured virtual path.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Config.Provider;
using BrineRio.Admin;

using BrineRio.Web.UI;

namespace BrineRio.Admin
{
	public partial class Advertisement_Ads_Operate_DialogView : AdminPage
	{
	    public string path =string.Empty;
	    public string url = string.Empty;
	    public string weburl =string.Empty;
	    protected DefaultProfile Profile
	    {
	        get { return (DefaultProfile)Context.Profile; }
	    }
	    protected HttpApplication ApplicationInstance
	    {
	        get
	        {
	            return Context.ApplicationInstance;
	        }
	    }

		protected void Page_Load(object sender, EventArgs e)
		{
            //取得域名
            string inputString = string.Empty;
            string pattern = @"http://(?<domain>[^\/]*)";
            inputString = HttpContext.Current.Request.Url.ToString();
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Match match = regex.Match(inputString);
            // The domain group stops at the first slash, so any port stays part of the value.
            url = match.Groups["domain"].Value;

            path = DatabaseProvider.GetInstance().GetSelectedTemplate();
            // The virtual path is read from the base configuration on every load.
            BaseConfigInfo config = BaseConfigInfoProvider.GetRealBaseConfig();
            weburl = config.VirtualPath;
		}
    }
}
