/*
 * Extends the brand page to export static HTML. The constructor fixes the "brand-" file prefix and
 * the html extension and loads the generation records named "brand". CreateHtml saves rendered
 * markup under html/brand and then marks the record as updated. BindData(id, pageid) sets cid and
 * the page index before running the inherited metadata binding.
 */
using System;
using System.Data;
using System.Web;
using System.IO ;


using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Web
{
    /// <summary>
    /// brand_module 的摘要说明
    /// </summary>
    public class brand_module : brand
    {
        public DataTable HtmlDt;
        public string pagename = string.Empty;
        public string pagetype = string.Empty;
        public brand_module()
        {

            IDataProvider dp = DatabaseProvider.GetInstance();

            pagename = "brand-";
            pagetype = "html";

            HtmlDt = dp.gethtmloverByName("brand");
        }

        public static void CreateHtml(string str, string pagename, string dataid, string pagetype, string htmlid, string pageid)
        {
            IDataProvider dp = DatabaseProvider.GetInstance();

            // Any exception from the write or the update is caught and discarded, so the caller
            // gets no signal, and UpdateHtml is skipped if the write throws.
            try
            {

                // Page "0" maps to a plain name such as brand-12.html, and any other page gets a
                // suffix such as brand-12_page-3.html.
                if (pageid == "0")
                {
                    // Server.MapPath resolves the path against the current request, so this needs
                    // a live HttpContext.
                    File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/brand/" + pagename + dataid + "." + pagetype), str);
                }
                else
                {
                    File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/brand/" + pagename + dataid + "_page-" + pageid + "." + pagetype), str);
                }
                dp.UpdateHtml(htmlid);
            }
            catch
            {
            }

        }


        public static string ChangeUrl(string builder, string id)
        {
            return utils.ChangeUrl(builder, id);
        }

        public void BindData(String id, String pageid)
        {
            // Page "0" is treated as page 1, and a non-numeric pageid makes int.Parse throw.
            if (pageid == "0") pageid = "1";
            this.cid = id;
            this.pageindex = int.Parse(pageid);
            this.BindData(id);

        }
    }
}
