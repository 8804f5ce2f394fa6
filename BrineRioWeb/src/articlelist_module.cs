/*
 * Publishes article list pages as static HTML. The generated articlelist_module.aspx loops over
 * HtmlDt, the queue rows named articlelist. For each row it calls BindData with that row's DataID
 * and PageID, renders the page, and then calls CreateHtml with the output of ChangeUrl; pagename
 * and pagetype shape the file name.
 */
using System.Web;
using System.Data;
using BrineRio.Data;
using BrineRio.Common;

namespace BrineRio.Web
{
	//文章列表 articlelist.aspx 的静态发布页（articlelist.aspx?adminact=module）
	public class articlelist_module : articlelist
	{
        public DataTable HtmlDt;
        public string pagename = string.Empty;
        public string pagetype = string.Empty;

        public articlelist_module()
		{
            //一键发布队列里名称为 ArticleList 的记录：DataID 是文章分类编号，PageID 是页码
            IDataProvider idp = DatabaseProvider.GetInstance();
            pagename = "articlelist-";
            pagetype = "html";
            HtmlDt = idp.gethtmloverByName("articlelist");
        }

        public static void CreateHtml(string str, string pagename, string dataid, string pagetype, string htmlid, string pageid)
        {
            IDataProvider idp = DatabaseProvider.GetInstance();
            try
            {
                System.IO.Directory.CreateDirectory(HttpContext.Current.Server.MapPath("../../html/articlelist/"));
                // Paths are relative to the request's folder. For example, DataID 5 with PageID 0
                // writes articlelist-5.html, and PageID 3 writes articlelist-5_page-3.html.
                if (pageid == "0")
                    System.IO.File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/articlelist/" + pagename + dataid + "." + pagetype), str);
                else
                    System.IO.File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/articlelist/" + pagename + dataid + "_page-" + pageid + "." + pagetype), str);
                // The row is marked done only after the write. Any failure is swallowed, which
                // leaves the row queued, and the loop goes on.
                idp.UpdateHtml(htmlid);
            }
            catch { }
        }

        public static string ChangeUrl(string builder, string id)
        {
            return utils.ChangeUrl(builder, id);
        }

        public void BindData(string id, string pageid)
        {
            // Page 0 is rendered as page 1.
            if (pageid == "0") pageid = "1";
            cid = id;
            pageindex = int.Parse(pageid);
            BindData(id);
        }
    }
}
