/*
 * Help-category list page that sets its SEO title, keywords and description from the category
 * picked by the base class's cid. The constructor keeps the site title first and then calls
 * BindData, which overwrites the page fields.
 */
using System;
using System.Web;

namespace BrineRio.Web
{
    public class helplist : BrineRio.Web.UI.TplPage
    {
        public string cid = string.Empty;
        public string titlewebname = string.Empty;
        public helplist()
        {
            // Must be captured before BindData replaces shoptitle, or the fallback title would
            // contain the already-changed value.
            titlewebname = this.shoptitle;
            this.cid = base.cid.ToString();
            this.BindData(this.cid);
        }

        public void BindData(string id)
        {

            // The "$"-separated string names the columns to load for this category id.
            System.Data.DataTable dt = BrineRio.Data.DatabaseProvider.GetInstance().GetIndexhelpcategorydetail(id, "name$seotitle$seokeywords$seodescription");
            if (dt.Rows.Count != 0)
            {
                // A blank or null seotitle falls back to name plus site title; e.g. name
                // "Shipping", site "MyShop" gives "Shipping | MyShop".
                this.shoptitle = ((dt.Rows[0]["seotitle"] == System.DBNull.Value) || (dt.Rows[0]["seotitle"].ToString() == "")) ? (dt.Rows[0]["name"].ToString() + " | " + titlewebname) : dt.Rows[0]["seotitle"].ToString();
                // Blank SEO keywords or description keep the values already on the page.
                this.keywords = ((dt.Rows[0]["seokeywords"] == System.DBNull.Value) || (dt.Rows[0]["seokeywords"].ToString() == "")) ? this.keywords : dt.Rows[0]["seokeywords"].ToString();
                this.description = ((dt.Rows[0]["seodescription"] == System.DBNull.Value) || (dt.Rows[0]["seodescription"].ToString() == "")) ? this.description : dt.Rows[0]["seodescription"].ToString();
                // The suffix is added only when a category row was found, so the example becomes
                // "Shipping | MyShop - Powered by BrineRio".
                this.shoptitle = this.shoptitle + " - Powered by BrineRio";
            }
            // Runs whether or not a row matched.
            this.InitPathStr(id, "", "helplist.aspx");
        }
    }
}
