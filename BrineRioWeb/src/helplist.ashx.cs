/*
 * Help-list page type that fixes its static file naming to a "helplist-" prefix and html type and
 * loads its generation record by name in the constructor. Its static CreateHtml writes generated
 * markup to the html/help folder and then calls UpdateHtml with the record id. ChangeUrl hands URL
 * rewriting to utils.ChangeUrl.
 */
using System.Web;
using System.IO;
using BrineRio.Config;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using System.Web.SessionState;
using System.Data;


namespace BrineRio.Web
{
    public class helplist_module : helplist
    {

        public DataTable HtmlDt;

        public string pagename = string.Empty;
        public string pagetype = string.Empty;
        public helplist_module()
        {

            IDataProvider dataProvider = DatabaseProvider.GetInstance();
            pagename = "helplist-";
            pagetype = "html";
            HtmlDt = dataProvider.gethtmloverByName("helplist");

        }

        /// <summary>
        /// 生成html
        /// </summary>
        public static void CreateHtml(string str, string filename, string dataid, string pagetype, string htmlid, string pageid)
        {
            IDataProvider dataProvider = DatabaseProvider.GetInstance();

            // The path is resolved with MapPath relative to the current request, e.g. filename
            // "helplist-" and dataid "3" give html/help/helplist-3.html two levels up. An existing
            // file is overwritten, and a missing folder throws before UpdateHtml runs.
            File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/help/" + filename + dataid + ".html"), str);
            dataProvider.UpdateHtml(htmlid);
        }



        #region 替换Url
        /// <summary>
        /// 替换Url
        /// </summary>
        /// <param name="builder"></param>
        /// <returns></returns>
        public static string ChangeUrl(string builder, string id)
        {
            return BrineRio.Common.utils.ChangeUrl(builder, id);
        }
        #endregion


        /// <summary>
        /// Sets the inherited cid first so the one-argument BindData runs with cid matching id.
        /// </summary>
        public void BindData(string id, string pageid)
        {
            cid = id;
            BindData(id);
        }


    }
}
