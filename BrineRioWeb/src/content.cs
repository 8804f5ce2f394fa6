/*
 * Sets the title of a content page. The constructor keeps the inherited shop title as a suffix and
 * reads the id parameter into cid, forcing it to "0" unless it is an Int32. It then looks up the
 * record keyed by the "wd" request value and prefixes that record's title.
 */
using System.Data;
using System.Web;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;


namespace BrineRio.Web
{
    /// <summary>
    /// content 的摘要说明
    /// </summary>
    public class content : TplPage
    {
        public string cid;
        public string titlewebname = string.Empty;


        public content()
        {
            this.titlewebname = this.shoptitle;
            this.cid = utils.BrineRioRequest("id", "0", "0");
            if (!utils.IsInt32(cid))
            {
                cid = "0";
            }

            this.BindData(utils.BrineRioRequest("wd"));

        }
        public void BindData(string id)
        {
            DataTable dt2 = DatabaseProvider.GetInstance().GetIndexinfodetail(id,"title");
            if (dt2.Rows.Count != 0)
            {
                // Title "News" with site name "Shop" gives "News | Shop", and with no row the shop
                // title is left unchanged.
                this.shoptitle = (dt2.Rows[0]["title"].ToString()) + " | " + this.titlewebname;
            }
            base.InitPathStr(id, "", "content.aspx");

        }
    }
}
