/*
 * Adds static HTML generation to the content page. The constructor loads the HTML records named
 * content into HtmlDt and sets the file prefix and extension. BindData sets wd from the id and
 * binds that item, and the static CreateHtml writes the markup under html/content and records it
 * with UpdateHtml.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Config;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
	public class content_module:content
	{
        //1.var
        public DataTable HtmlDt;
        public string pagename = string.Empty;
        public string pagetype = string.Empty;

        //2.functionction
        public content_module()
		{
            //初始化HTML数据表
            IDataProvider idp = DatabaseProvider.GetInstance();
            pagename = "content-";
            pagetype = "html";
            HtmlDt = idp.gethtmloverByName("content");
        }

        public static void CreateHtml(string str, string filename, string dataid, string pagetype, string htmlid, string pageid)
        {
            IDataProvider idp = DatabaseProvider.GetInstance();

            // Writes one file per item, named filename plus dataid with a fixed .html extension,
            // e.g. content-42.html. Exceptions propagate, so UpdateHtml is skipped when the write
            // fails.
            System.IO.File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/content/" + filename + dataid + ".html"), str);
            idp.UpdateHtml(htmlid);

        }

        public static string ChangeUrl(string builder, string id)
        {
            return utils.ChangeUrl(builder,id);
        }

        public void BindData(string id, string pageid)
        {

            wd = id;
            BindData(id);
        }
    }

}
