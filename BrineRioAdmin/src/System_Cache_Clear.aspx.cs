/*
 * Clears cached data on each load of the page: it deletes the data cache folder of the selected
 * template from disk and flushes the default Enterprise Library cache manager. A request with
 * noshow=1 instead overwrites config/guide.config with fixed text and ends the response first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using System.Data.SqlClient;
using BrineRio.Data;
using System.IO;

namespace BrineRio.Admin
{
    public class System_Cache_Clear : BrineRio.Web.UI.AdminPage, System.Web.SessionState.IRequiresSessionState
    {
        protected Label lblTitleAdd;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            ClearCache();
        }

        private void ClearCache()
        {
            string T = Server.MapPath("config/guide.config"); //用相对路径

            if (utils.BrineRioRequest("noshow") == "1")
            {
                File.WriteAllText(T, "BrineRio");//替换原内容
                // Response.End stops the request here, so the folder and cache steps below never
                // run on this path.
                Response.End();
            }

            string Path = string.Empty;
            Path = DatabaseProvider.GetInstance().GetSelectedTemplate();
            Path = Server.MapPath("../template/datacache/" + Path + "/");
            DirectoryInfo s = new DirectoryInfo(Path);//要删除的目录就是Path
            if (s.Exists == true)
            {
                s.Delete(true);
            }

            CacheManager cacheMgr = CacheFactory.GetCacheManager();
            cacheMgr.Flush();
        }
    }
}
