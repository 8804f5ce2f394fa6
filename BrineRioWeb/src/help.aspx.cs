/*
 * Shows a help entry. The constructor keeps the site title, then BindData loads the entry for cid
 * and sets the page title, keywords and description from it before building the page path with
 * InitPathStr. help_module reuses that binding to generate static HTML: its constructor loads the
 * "help" generation rows, and CreateHtml writes markup under ../../html/help/ and calls UpdateHtml
 * with htmlid.
 */
using System;
using System.Data;
using System.IO;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Web
{
    public class help : BrineRio.Web.UI.TplPage
    {
        /// <summary>
        /// This string field hides the inherited cid. help_module's BindData overload assigns this
        /// field, not the base one.
        /// </summary>
        public string cid = string.Empty;
        public string titlewebname = string.Empty;
        public help()
        {
            // shoptitle is saved first because BindData overwrites it. The result reads "entry
            // title | site title - Powered by BrineRio".
            titlewebname = shoptitle;
            cid = base.cid.ToString();

            BindData(cid);
        }
        /// <summary>
        /// 绑定帮助信息
        /// </summary>
        /// <param name="id">编号</param>
        public void BindData(string id)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetIndexhelpdetail(id, "title$searchkey$description");
            if (dt.Rows.Count != 0)
            {
                shoptitle = dt.Rows[0]["title"] + " | " + titlewebname;
                // keywords and description keep their current values when the column is null or
                // empty.
                keywords = (dt.Rows[0]["searchkey"] != DBNull.Value && dt.Rows[0]["searchkey"].ToString() != "") ? dt.Rows[0]["searchkey"].ToString() : keywords;
                description = (dt.Rows[0]["description"] != DBNull.Value && dt.Rows[0]["description"].ToString() != "") ? dt.Rows[0]["description"].ToString() : description;
                shoptitle = shoptitle + " - Powered by BrineRio";
            }
            InitPathStr(id, "", "help.aspx");
        }
    }
    public class help_module : help
    {
        public DataTable HtmlDt;
        public string pagename = string.Empty;
        public string pagetype = string.Empty;
        public help_module()
        {
            IDataProvider provider = DatabaseProvider.GetInstance();
            pagename = "help-";
            pagetype = "html";
            HtmlDt = provider.gethtmloverByName("help");
        }

        public static void CreateHtml(string str, string filename, string dataid, string pagetype,string htmlid,string pageid)
        {
            IDataProvider provider = DatabaseProvider.GetInstance();
            // With filename "help-" and dataid 12, the output is help-12.html under
            // ../../html/help/ relative to the current request path.
            File.WriteAllText(System.Web.HttpContext.Current.Server.MapPath ("../../html/help/" + filename + dataid + ".html") , str);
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
