/*
 * Publishes product list pages as static HTML from the queue rows named list, through the
 * generated list_module.aspx. For each row that page calls BindData, renders, and passes the
 * result to CreateHtml. Unlike the article version, BindData here loads no data itself: it only
 * sets cid, pageindex and the path for list.aspx.
 */
using System.Web;
using System.Data;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Web
{
	//商品列表 list.aspx 的静态发布页（list.aspx?adminact=module）；list 页面本身没有类，用 TplPage
	public class list_module : TplPage
	{
        public DataTable HtmlDt;
        public string pagename = string.Empty;
        public string pagetype = string.Empty;

        public list_module()
		{
            //一键发布队列里名称为 List 的记录：DataID 是分类编号，PageID 是页码
            IDataProvider idp = DatabaseProvider.GetInstance();
            pagename = "list-";
            pagetype = "html";
            HtmlDt = idp.gethtmloverByName("list");
        }

        public static void CreateHtml(string str, string pagename, string dataid, string pagetype, string htmlid, string pageid)
        {
            IDataProvider idp = DatabaseProvider.GetInstance();
            try
            {
                System.IO.Directory.CreateDirectory(HttpContext.Current.Server.MapPath("../../html/list/"));
                // For example, DataID 7 with PageID 0 gives html/list/list-7.html, and PageID 2
                // gives list-7_page-2.html.
                if (pageid == "0")
                    System.IO.File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/list/" + pagename + dataid + "." + pagetype), str);
                else
                    System.IO.File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/list/" + pagename + dataid + "_page-" + pageid + "." + pagetype), str);
                // Reached only if the write succeeded. Errors are swallowed and the row stays
                // queued.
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
            if (pageid == "0") pageid = "1";
            // DataID and PageID must be integer text; int.Parse throws otherwise.
            cid = int.Parse(id);
            pageindex = int.Parse(pageid);
            InitPathStr(id, "", "list.aspx");
        }
    }
}
