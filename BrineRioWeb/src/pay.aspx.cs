/*
 * Builds the payment form string for an order. The id parameter is the order number, and the
 * amount comes from that order's stored price. The dllname parameter picks both the payment record
 * whose QueryArray is passed on and the provider instance that renders paystr.
 */
using System.Web;
using System.Web.UI;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Payment;
using System.Data;
using BrineRio.Web.UI;
using BrineRio.Web;

namespace BrineRio.Web
{
    public partial class pay : BrineRio.Web.UI.TplPage
    {
        public string cid;
        public string price;
        public string paystr;
        public string dllname;
        public pay()
        {
            cid = utils.BrineRioRequest("id", "0", "");
            //支付金额取库中该订单的金额，不取地址栏的 price
            DataTable order = DatabaseProvider.GetInstance().GetOrderByNumber(cid);
            // No order row leaves price empty.
            price = order.Rows.Count != 0 ? order.Rows[0]["price"].ToString() : "";
            dllname = utils.BrineRioRequest("dllname", "0", "");
            paystr = "";
            DataTable dt = DatabaseProvider.GetInstance().GetPaymentByName(dllname);
            // paystr stays empty when no payment record matches dllname.
            if (dt.Rows.Count != 0)
            {
                string pamm = dt.Rows[0]["QueryArray"].ToString();
                paystr = PaymentFactory.GetInstance(dllname).GetPayStr(cid, price, pamm);
            }
        }
    }
}
