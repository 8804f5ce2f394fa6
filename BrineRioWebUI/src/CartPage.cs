/*
 * Page base for checkout: the constructor loads the site config, enforces login when orders
 * require it, then fills cart totals, and CouponPrice looks up a coupon's discount.
 */
using BrineRio.Config;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Web.UI
{
    public class CartPage : TplPage
    {
        public BaseConfig config;
        public CartPage()
        {
            // Must run first, because OrderLoginCheck reads IsOrderLogin from this config.
            config = DatabaseProvider.GetInstance().ReadBaseConfig();
            OrderLoginCheck();
            LoadProductVariable();//购物车合计（金额、数量、重量），结算各步都用
        }

        private void OrderLoginCheck()//判断是否需要登录后才能下单
        {
            if (config.IsOrderLogin.Value=="0")
            {
                return;//无需登录判断
            }
            else
            {
                CheckLogin();

            }
        }

        //优惠券的抵扣金额以库中该券（本会员的、未用、已启用、商品金额达到使用门槛）的面值为准，不取表单中的 couponprice
        protected string CouponPrice()
        {
            if (utils.BrineRioRequest("couponprice", "1", "0") == "0") return "0";
            // Commas in the coupon value become dashes; a result of "none" means no usable coupon
            // and yields "0".
            string price = DatabaseProvider.GetInstance().GetIndexcheckcoupon(utils.BrineRioRequest("coupon", "1", "0").Replace(",", "-"), username, totalprice);
            return price == "none" ? "0" : price;
        }
    }
}
