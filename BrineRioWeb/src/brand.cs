/*
 * Sets the page title, keywords and description for a brand page. The constructor appends the
 * suffix to the inherited shop title and keeps the result as the fallback site name. It then loads
 * the brand row for the inherited cid and overrides each value that the row holds as non-empty.
 */
using System;
using System.Data;
using System.Web;
using BrineRio.Common;
using BrineRio.Web.UI;
using BrineRio.Data;


namespace BrineRio.Web
{
    /// <summary>
    /// brand 的摘要说明
    /// </summary>
    public class brand : TplPage
    {
        public string cid = string.Empty;
        public string titlewebname = string.Empty;
        public brand()
        {

            shoptitle += " - Powered by BrineRio";

            // Captured after the suffix is added, so the fallback title in BindData already ends
            // with " - Powered by BrineRio".
            this.titlewebname = this.shoptitle;

            this.cid = base.cid.ToString();
            this.BindData(this.cid);
        }
        public void BindData(string id)
        {

            DataTable dt2 = DatabaseProvider.GetInstance().GetIndexbranddetail(id,"name$title$keywords$description");
            if (dt2.Rows.Count != 0)
            {
                this.shoptitle = (dt2.Rows[0]["title"] != DBNull.Value && (dt2.Rows[0]["title"].ToString() != "")) ? (dt2.Rows[0]["title"].ToString()) : (dt2.Rows[0]["name"].ToString() + " | " + titlewebname);
                this.keywords = (dt2.Rows[0]["keywords"] != DBNull.Value && (dt2.Rows[0]["keywords"].ToString() != "")) ? (dt2.Rows[0]["keywords"].ToString()) : keywords;
                this.description = (dt2.Rows[0]["description"] != DBNull.Value && (dt2.Rows[0]["description"].ToString() != "")) ? (dt2.Rows[0]["description"].ToString()) : description;
                shoptitle += " - Powered by BrineRio";
            }
            base.InitPathStr(id, "", "brand.aspx");
        }
    }
}
