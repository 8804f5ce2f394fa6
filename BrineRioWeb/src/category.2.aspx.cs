/*
 * Adds static HTML generation to the category page. The constructor loads the HTML records named
 * category into HtmlDt and sets the file prefix and extension. BindData prepares a category and
 * page, and the static CreateHtml saves the markup under html/category and records it with
 * UpdateHtml.
 */
using System.Web;
using System.Data;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Entity;
using System.Web.Security;

namespace BrineRio.Web
{
	public class category_module : category
	{
        //1.var
        public DataTable HtmlDt;
        public string pagename = string.Empty;
        public string pagetype = string.Empty;
        
        //2.functionction
        public category_module()
		{
            //初始化HTML数据表
            IDataProvider idp = DatabaseProvider.GetInstance();
            pagename = "category-";
            pagetype = "html";
            HtmlDt = idp.gethtmloverByName("category");
        }

        public static void CreateHtml(string str, string pagename, string dataid, string pagetype, string htmlid,string pageid)
        {
            IDataProvider idp = DatabaseProvider.GetInstance();
            try
            {
               
                // Page 0 gives the category's main file, e.g. category-15.html; any other page
                // adds a suffix, e.g. category-15_page-3.html. Exceptions are swallowed, and
                // UpdateHtml runs only after a successful write.
                if (pageid == "0")  
                    System.IO.File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/category/" + pagename + dataid + "." + pagetype), str);
                else
                    System.IO.File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/category/" + pagename + dataid + "_page-" + pageid + "." + pagetype), str);
                idp.UpdateHtml(htmlid);
            }
            catch { }          
        }

        public static string ChangeUrl(string builder, string id)
        {
            return utils.ChangeUrl(builder,id);
        }

        public void BindData(string id,string pageid)
        {
            // Page 0 becomes page 1 for pageindex, while CreateHtml keeps 0 for the main file
            // name.
            if (pageid == "0") pageid = "1";
            cid = id;
            pageindex = int.Parse(pageid);
            BindData(id);
        }
    }
}
