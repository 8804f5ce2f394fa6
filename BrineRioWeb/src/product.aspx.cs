/*
 * Generates static product pages in the same way as the article and help modules. The constructor
 * loads the "product" generation rows, and CreateHtml writes markup under ../../html/product/ and
 * then calls UpdateHtml with htmlid.
 */
using System.Data;
using System.IO;
using System.Web;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Web
{
    public class product_module : product
    {
        public DataTable HtmlDt;
        public string pagename = string.Empty;
        public string pagetype = string.Empty;
        public product_module()
        {
            IDataProvider provider = DatabaseProvider.GetInstance();

            pagename = "product-";
            pagetype = "html";
            HtmlDt = provider.gethtmloverByName("product");
        }

        public static void CreateHtml(string str, string filename, string dataid, string pagetype,string htmlid,string pageid)
        {
          // Each dataid is echoed with a <br> before its file is written, so a batch run prints
          // the list of IDs it generated.
          HttpContext.Current.Response.Write(dataid + "<br>");
            IDataProvider provider = DatabaseProvider.GetInstance();
            File.WriteAllText(System.Web.HttpContext.Current.Server.MapPath ("../../html/product/" + filename + dataid + ".html") , str);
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
