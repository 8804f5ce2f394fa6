/*
 * Adds static HTML generation to the article index page. The constructor loads the HTML records
 * named articleindex into HtmlDt and sets the file prefix and extension. BindData prepares an
 * index id and page through the inherited InitPathStr. The static CreateHtml saves the rendered
 * markup and records it with UpdateHtml.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
	public class articleindex_module : articleindex
	{
        //1.var
        public DataTable HtmlDt;
        public string pagename = string.Empty;
        public string pagetype = string.Empty;


        //2.functionction
        public articleindex_module()
		{
            //初始化HTML数据表
            IDataProvider idp = DatabaseProvider.GetInstance();
            pagename = "articleindex-";
            pagetype = "html";
            HtmlDt = idp.gethtmloverByName("articleindex");
        }

        public static void CreateHtml(string str,string filename, string dataid, string pagetype, string htmlid, string pageid)
        {
            IDataProvider idp = DatabaseProvider.GetInstance();

            // The path is mapped relative to the current request. The file name is filename plus
            // pageid, e.g. articleindex- and 2 give articleindex-2.html, and an existing file is
            // overwritten.
            System.IO.File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/article/" + filename + pageid + ".html"), str);

            idp.UpdateHtml(htmlid);
        }

        public static string ChangeUrl(string builder,string id)
        {
            return utils.ChangeUrl(builder,id);
        }
        public void BindData(string id, string pageid)
        {
            // Page 0 is treated as page 1 before parsing. A non-numeric pageid throws in
            // int.Parse.
            if (pageid == "0") pageid = "1";
            pageindex = int.Parse(pageid);
            InitPathStr(id, "", "articleindex.aspx");
        }
    }

}
