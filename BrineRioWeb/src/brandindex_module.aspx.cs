/*
 * Brand index page that writes static HTML. The constructor runs the base setup first, then loads
 * the rows for "brandindex" through gethtmloverByName and sets the prefix "brandindex-" and the
 * extension "html". CreateHtml writes the given markup under ../../html/ and then calls
 * UpdateHtml.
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
    public class brandindex_module : brandindex
    {
        /// <summary>
        /// 资讯列
        /// </summary>
        public DataTable HtmlDt;
        public string pagename = string.Empty;
        public string pagetype = string.Empty;
        public brandindex_module()
        {
            IDataProvider dataProvider = DatabaseProvider.GetInstance();
            this.pagename = "brandindex-";
            this.pagetype = "html";
            HtmlDt = dataProvider.gethtmloverByName("brandindex");
        }


        /// <summary>
        /// The file name is pagename plus dataid when pageid is "0", else pagename plus pageid. For
        /// example, "brandindex-" with pageid "3" and type "html" gives brandindex-3.html. Any
        /// exception is swallowed, so UpdateHtml runs only after a successful write.
        /// </summary>
        public static void CreateHtml(string str, string pagename, string dataid, string pagetype, string htmlid, string pageid)
        {
            IDataProvider dataProvider = DatabaseProvider.GetInstance();
            try
            {
                if (pageid == "0")
                {
                    File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/" + pagename + dataid + "." + pagetype), str);
                }
                else
                {
                    File.WriteAllText(HttpContext.Current.Server.MapPath("../../html/" + pagename + pageid + "." + pagetype), str);
                }
                dataProvider.UpdateHtml(htmlid);
            }
            catch
            {
            }
        }

        public static string ChangeUrl(string builder, string id)
        {
            return utils.ChangeUrl(builder, id);
        }

        /// <summary>
        /// A pageid of "0" is treated as page 1, and int.Parse throws on non-numeric input.
        /// pageindex is set before the id is bound.
        /// </summary>
        public void BindData(string id, string pageid)
        {
            if (pageid == "0")
            {
                pageid = "1";
            }
            this.pageindex = int.Parse(pageid);
            this.BindData(id);
        }
    }
}
