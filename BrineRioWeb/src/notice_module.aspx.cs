/*
 * Notice page that writes static HTML. The base constructor binds the notice and counts a hit
 * first; this constructor then loads the rows for "notice" and sets the prefix "notice-" and the
 * type "html".
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Web
{
    public class notice_module : notice
    {
        /// <summary>
        /// 资讯列
        /// </summary>
        public DataTable HtmlDt;
        public string pagename = string.Empty;
        public string pagetype = string.Empty;
        public notice_module()
        {
            IDataProvider dataProvider = DatabaseProvider.GetInstance();
            this.pagename = "notice-";
            this.pagetype = "html";
            HtmlDt = dataProvider.gethtmloverByName("notice");
        }

        /// <summary>
        /// Writes filename plus dataid with a .html extension under ../../html/notice/. Nothing is
        /// caught here, so UpdateHtml runs only after a successful write.
        /// </summary>
        public static void CreateHtml(string str, string filename, string dataid, string pagetype, string htmlid, string pageid)
        {
            IDataProvider dataProvider = DatabaseProvider.GetInstance();
            File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/notice/" + filename + dataid + ".html"), str);
            dataProvider.UpdateHtml(htmlid);
        }

        public static string ChangeUrl(string builder, string id)
        {
            return utils.ChangeUrl(builder, id);
        }

        /// <summary>
        /// Resets the path and cid without reloading the SEO fields or counting another hit.
        /// </summary>
        public void BindData(string id, string pageid)
        {
            this.InitPathStr(id, "", "notice.aspx");
            this.cid = id;
        }
    }
}
