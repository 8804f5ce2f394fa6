/*
 * Category page that reads optional brand and price filters from the request, then sets the page
 * title, keywords and description from the category record and builds the path string.
 */
using System;
using System.Web;
using System.Web.UI;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Data;
using BrineRio.Entity;
using System.Data;
using BrineRio.Web.UI;
using BrineRio.Config.Provider;

namespace BrineRio.Web
{
    public partial class category : BrineRio.Web.UI.TplPage
    {
        public string cid;
        public string brandid;
        public string startprice;
        public string endprice = string.Empty;
        public string titlewebname = string.Empty;

        public category()
        {
            // Each filter is read with "0" passed as both extra arguments of BrineRioRequest.
            brandid = BrineRio.Common.utils.BrineRioRequest("brandid", "0", "0");
            startprice = BrineRio.Common.utils.BrineRioRequest("startprice", "0", "0");
            endprice = BrineRio.Common.utils.BrineRioRequest("endprice", "0", "0");

            // Captured before BindData replaces shoptitle.
            titlewebname = this.shoptitle;
            cid = base.cid.ToString();
            BindData(this.cid.ToString());
        }


        public void BindData(string id)
        {
            DataTable dt = DatabaseProvider.GetInstance().GetIndexcategorydetail(id, "name$title$keywords$description");
            if (dt.Rows.Count != 0)
            {
                // A non-empty category title is used alone; otherwise the name is joined to the
                // site name, e.g. name "Rings" with site "Shop" gives "Rings | Shop", because +
                // binds tighter than the conditional operator.
                this.shoptitle = ((dt.Rows[0]["title"] != System.DBNull.Value && dt.Rows[0]["title"].ToString() != "")) ? dt.Rows[0]["title"].ToString() : dt.Rows[0]["name"].ToString() + " | " + this.titlewebname;
                keywords = ((dt.Rows[0]["keywords"] != System.DBNull.Value && dt.Rows[0]["keywords"].ToString() != "")) ? dt.Rows[0]["keywords"].ToString() : keywords;
                description = ((dt.Rows[0]["description"] != System.DBNull.Value && dt.Rows[0]["description"].ToString() != "")) ? dt.Rows[0]["description"].ToString() : description;
            }
            // Runs even when no category row was found.
            InitPathStr(id, "", "category.aspx");
        }
    }
}
