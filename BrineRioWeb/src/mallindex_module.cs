/*
 * Mall index page that adds static-HTML generation. The constructor loads the "mallindex" html
 * record and sets the file prefix "mallindex-". BindData sets the page index and path. CreateHtml
 * writes rendered markup to a file and then marks the matching html record as updated.
 */
using System.IO;
using System.Data;
using System.Web.UI;
using System.Web;
using System.Data.SqlClient;
using System.Net.Mail;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;
namespace BrineRio.Web
{
    public class mallindex_module : mallindex
    {
        public System.Data.DataTable HtmlDt = null;

        public string pagename = string.Empty;
        public string pagetype = string.Empty;
        public mallindex_module()
        { 
         
            BrineRio.Data.IDataProvider olddata = DatabaseProvider.GetInstance();
            pagename = "mallindex-";
            pagetype = "html";
            // Holds the database record for the "mallindex" html page.
            HtmlDt = olddata.gethtmloverByName("mallindex");
        }


        /// <summary>
        /// 静态化存入方法
        /// </summary>
        /// <param name="str">存入的字符</param>
        /// <param name="filename">文档名</param>
        /// <param name="dataid">存入数据库的ID</param>
        /// <param name="pagetype">页面类型</param>
        /// <param name="htmlid">页面id</param>
        /// <param name="pageid">页id</param>
        public static void CreateHtml(string str, string filename, string dataid, string pagetype, string htmlid,string pageid)
        {
            BrineRio.Data.IDataProvider olddata = DatabaseProvider.GetInstance();
            // The path is relative to the current request; filename "mallindex-" with pageid "2"
            // writes ../../html/ms/mallindex-2.html. The database update only runs after the write
            // succeeds.
            File.WriteAllText(System.Web.HttpContext.Current.Server.MapPath("../../html/ms/" + filename + pageid + ".html"), str);
            olddata.UpdateHtml(htmlid);
        }

        public static string ChangeUrl(string builder, string id)
        {
            // Passes straight through to utils.ChangeUrl.
            return BrineRio.Common.utils.ChangeUrl(builder, id);
        }
        public void BindData(string id,string pageid)
        {
            // Page "0" is treated as the first page; a non-numeric pageid makes int.Parse throw.
            if (pageid == "0") pageid = "1";
            this.pageindex = int.Parse(pageid);
            this.InitPathStr(id, "", "mallindex.aspx");
          
        }
    }

}
