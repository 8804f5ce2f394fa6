/*
 * Extends the activity page for static html output. The constructor loads the html settings stored
 * under "act". CreateHtml writes a rendered page under html/act and marks that html record as
 * updated. BindData(id, pageid) rebinds the page to another record and page number.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Config;
using System.IO; 
using System.Web.Caching;
using BrineRio;

namespace BrineRio.Web
{
    public class act_module : act
    {
        public DataTable HtmlDt;

        public string pagename = string.Empty;
        public string pagetype = string.Empty;

        public act_module()
        {
            IDataProvider Data = DatabaseProvider.GetInstance();
            pagename = "act-";
            pagetype = "html";
            HtmlDt = Data.gethtmloverByName("act");
        }
         

        public static void CreateHtml(string str, string pagename, string dataid, string pagetype, string htmlid, string pageid)
        {

            IDataProvider Data = DatabaseProvider.GetInstance();
            try{
                if (pageid == "0")
                {
                    // Example: pagename "act-", dataid "12" and pagetype "html" give
                    // ../../html/act/act-12.html, resolved relative to the current request; with
                    // pageid "3" the file is act-12_page-3.html.
                    File.WriteAllText(System.Web.HttpContext.Current.Server.MapPath("../../html/act/" + pagename + dataid + "." + pagetype), str);
                }
                else
                {
                    File.WriteAllText(System.Web.HttpContext.Current.Server.MapPath("../../html/act/" + pagename + dataid + "_page-" + pageid + "." + pagetype), str);
                }
                // Runs only after the file write has returned. Any exception from either step is
                // caught and dropped.
                Data.UpdateHtml(htmlid);
            }
            catch{}

        }
        public static string ChangeUrl(string builder, string id)
        {
            return utils.ChangeUrl(builder, id);
        }
        public void BindData(string id, string pageid)
        {
            // Page "0" is treated as page 1, and a non-numeric pageid makes int.Parse throw.
            if (pageid == "0") pageid = "1";
            cid = id;
            pageindex = int.Parse(pageid);
            this.BindData(id);
        }

    }
}
