/*
 * Builds the page title for one activity record: the site title is kept, then prefixed with the
 * activity's name when the lookup returns a row. The navigation path is then set up for act.aspx.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Config;
using System.Web.Caching;
using BrineRio;

namespace BrineRio.Web
{
    public class act : BrineRio.Web.UI.TplPage
    {

        /// <summary>
        /// titlewebname keeps the title as it was before any BindData call, so a later rebind
        /// replaces the name prefix instead of stacking it.
        /// </summary>
        public string cid = string.Empty; public string titlewebname = string.Empty;
        public act()
        {
            titlewebname = shoptitle;
            cid = base.cid.ToString();
            this.BindData(cid);
        }
        public void BindData(string id)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetIndexactdetail(id, "name");
            if (dt.Rows.Count != 0)
            {
                shoptitle = dt.Rows[0]["name"] + " | " + titlewebname;
            }
            this.InitPathStr(id, "", "act.aspx");
        }

    }
}
