/*
 * Prepares the cart page's summary values: the points the cart earns, a free-delivery notice, and
 * the posted invoice number and packaging values. The constructor reads productpackage first and
 * then calls BindData. BindData queries the cart lines and bound items for the current guid and
 * LoginID.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
namespace BrineRio.Web
{
	public class cart1 : CartPage
	{
        public string totalscore = string.Empty;
        public string banumber = string.Empty;
        public string freedelivery = string.Empty;
        public string productpackage = string.Empty;
        public string needpackage = string.Empty;
        
        public cart1()
		{
            productpackage = utils.BrineRioRequest("productpackage", "1", "0");

            BindData();
        }
        private void BindData()
        {
            int score = 0;
            int gift = 0;
            DataTable dt2 = null;
            DataTable dt=DatabaseProvider.GetInstance().GetIndexusercart(guid, LoginID);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each line earns its product score times its quantity. The ispresent lookup reads
                // Rows[0] without a count check, so it relies on a row existing for every product
                // id.
                score += int.Parse(dt.Rows[i]["score"].ToString()) * int.Parse(dt.Rows[i]["count"].ToString());
                dt2 = DatabaseProvider.GetInstance().GetIndexproductdetail(dt.Rows[i]["productid"].ToString(), "ispresent");
                if (dt2.Rows[0]["ispresent"].ToString() == "1")
                {
                    gift += int.Parse(dt.Rows[i]["count"].ToString());
                }
            } 
            dt=DatabaseProvider.GetInstance().GetIndexcartbindingbyusername(LoginID);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                score += int.Parse(dt.Rows[i]["score"].ToString()) *int.Parse(dt.Rows[i]["salecount"].ToString());
            }
            // Gift units add one point per two, using integer division; e.g. 3 gift units add 1
            // point.
            totalscore = (score + gift / 2).ToString();
            // Orders over 300 only get the notice text here; the price itself is not changed.
            if (decimal.Parse(totalprice) > 300)
            {
                freedelivery = "本次订单免费配送费";
            }
            banumber = utils.BrineRioRequest("BANO", "1");
            needpackage = utils.BrineRioRequest("needpackage",  "1", "0");
        }
    }
}
