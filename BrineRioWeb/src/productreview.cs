/*
 * Prepares the values a product review page shows. It copies the inherited cid as a string, reads
 * reviewtoid and takes the out-of-stock and review-check flags from the base config. It then
 * builds the navigation path against product.aspx and fetches the product's review count.
 */
using System.Web;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;


namespace BrineRio.Web
{
    /// <summary>
    /// productreview 的摘要说明
    /// </summary>
    public class productreview : TplPage
    {
        public string cid;
        public string outofstock;
        public string ispass;
        public string reviewtoid;
        public BaseConfig config;
        public string lasturl = string.Empty;
        public string nexturl = string.Empty;
        public string lasttitle = string.Empty;
        public string nexttitle = string.Empty;
        public string titlewebname = string.Empty;
        public string reviewcount = string.Empty;


        public productreview()
        {
            // Read before anything else runs in this constructor, so it holds the inherited shop
            // title unchanged.
            this.titlewebname = this.shoptitle;
            this.cid = base.cid.ToString();
            string act = utils.BrineRioRequest("act");
            this.reviewtoid = utils.BrineRioRequest("reviewtoid","0","0");

            config = DatabaseProvider.GetInstance().ReadBaseConfig();
            // Kept as the raw config string values, which the template compares directly.
            outofstock = config.WhenOrderOperate_OutOfStock.Value;
            ispass = config.IsReviewCheck.Value;





            base.InitPathStr(cid.ToString(), "", "product.aspx");

        
            // The count is returned as a string and stored as is.
            this.reviewcount = DatabaseProvider.GetInstance().GetReviewCount(this.cid.ToString());

        }
    }
}
