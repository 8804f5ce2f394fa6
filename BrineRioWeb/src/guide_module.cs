/*
 * Exports guide pages the same way brand pages are exported. It uses the fixed "guide-" prefix and
 * loads the records named "guide". A static writer saves the markup and marks the record updated,
 * and a BindData overload sets cid and the page index first.
 */
using System;
using System.Data;
using System.Web;
using System.IO;

using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;

namespace BrineRio.Web
{
    /// <summary>
    /// guide_module 的摘要说明
    /// </summary>
    public class guide_module : guide
    {
        public DataTable HtmlDt;
        public string pagename = string.Empty;
        public string pagetype = string.Empty;
        public guide_module()
        {
            IDataProvider dp = DatabaseProvider.GetInstance();

            pagename = "guide-";
            pagetype = "html";

            HtmlDt = dp.gethtmloverByName("guide");
        }

        public static void CreateHtml(string str, string filename, string dataid, string pagetype, string htmlid,string pageid)
        {
            IDataProvider dp = DatabaseProvider.GetInstance();

            // pagetype and pageid are ignored here and there is no try/catch, so dataid 7 with
            // filename "guide-" writes guide-7.html, and an I/O error propagates before UpdateHtml
            // runs.
            File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/guide/" + filename + dataid + ".html"), str);

            dp.UpdateHtml(htmlid);

        }

        public static string ChangeUrl(string builder, string id)
        {
            return utils.ChangeUrl(builder, id);
        }

        public void BindData(String id,String pageid)
        {
            // Page "0" is read as page 1, and int.Parse throws on a non-numeric value.
            if (pageid == "0") pageid = "1";
            this.cid = id;
            this.pageindex = int.Parse(pageid);
            this.BindData(id);

        }
    }
}
