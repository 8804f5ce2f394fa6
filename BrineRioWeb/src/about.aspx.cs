/*
 * Builds static HTML copies of article pages: the constructor loads the "article" rows through
 * gethtmloverByName, and CreateHtml writes rendered markup to disk and then calls UpdateHtml with
 * the given htmlid.
 */
using System.Data;
using System.IO;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Web
{
    public class article_module : article
    {
        public DataTable HtmlDt;
        public string pagename = string.Empty;
        public string pagetype = string.Empty;
        public article_module()
        {
            IDataProvider provider = DatabaseProvider.GetInstance();
            pagename = "article-";
            pagetype = "html";
            HtmlDt = provider.gethtmloverByName("article");
        }

        public static void CreateHtml(string str, string filename, string dataid, string pagetype,string htmlid,string pageid)
        {
            IDataProvider provider = DatabaseProvider.GetInstance();

            // MapPath resolves relative to the current request's folder, so a filename of
            // "article-" with dataid 5 is written to ../../html/article/article-5.html from there;
            // an existing file is overwritten.
            File.WriteAllText(System.Web.HttpContext.Current.Server.MapPath ("../../html/article/" + filename + dataid + ".html") , str);
            provider.UpdateHtml(htmlid);
        }
        public static string ChangeUrl(string builder, string id)
        {
          return utils.ChangeUrl(builder, id);
        }
        public void BindData(string id, string pageid)
        {
          cid = id;
          BindData(id);
        }
    }
    
}
