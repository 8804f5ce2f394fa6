/*
 * Loads one order by the number in the id query string and turns its row into display strings for
 * the order detail page. These cover the total, the goods subtotal, the receiver's sex, the
 * status, the invoice choice, the packaging and greeting card names, and a payment string. All
 * work happens in the constructor through DatabaseProvider. The order is shown only when
 * IsOwnOrder accepts the row; otherwise the display fields stay empty. The payment step runs last
 * because it needs the order number, the price and the payment name from the same row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;
using BrineRio.Common;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using BrineRio.Payment;

namespace BrineRio.Web
{
    /// <summary>
    /// Public string fields hold the rendered text. Each stays string.Empty when the order is
    /// missing or rejected.
    /// </summary>
    public class orderdetail : TplPage
    {
        public BaseConfig config;
        public string cid = string.Empty;
        public string paystr = string.Empty;
        public string productprice = string.Empty; //商品小计
        public string sex = string.Empty;          //收货人性别
        public string isinvoice = string.Empty;    //是否索取发票
        public string payname = string.Empty;      //支付方式名称 
        public string package = string.Empty;      //商品配装
        public string greetingcard = string.Empty; //商品贺卡
        public string ordertotalprice = string.Empty;//订单总金额
        public string success = string.Empty;        //订单状态
        public string orderstatus = string.Empty;    //订单状态

        public orderdetail()
        {
            this.config = DatabaseProvider.GetInstance().ReadBaseConfig();
            this.success = utils.BrineRioRequest("success", "0", "0");
            // A missing id becomes "0". The value then goes through utils.CheckStr before it is
            // used as the order number for the lookup.
            this.cid = HttpContext.Current.Request.QueryString["id"] == null ? "0" : HttpContext.Current.Request.QueryString["id"];
            this.cid = utils.CheckStr(cid);

         
               DataTable dt = DatabaseProvider.GetInstance().GetOrderByNumber(cid);//根据订单号来读取订单表
               //只给下单人看：会员的订单要该会员登录（游客下的订单不记下单人，仍按订单号给未登录的访客看）
               if (dt.Rows.Count != 0 && !IsOwnOrder(dt))
               {
                   // Resetting cid and clearing the rows makes the next Count check fail. Nothing
                   // from an order that is not the visitor's is then copied into the fields or
                   // used for a pay string.
                   this.cid = "0";
                   dt.Rows.Clear();
               }
               if (dt.Rows.Count != 0)
               {
                   string paymentname = dt.Rows[0]["payment"].ToString();
                   string orderprice = dt.Rows[0]["price"].ToString();
                   // The shown total is price plus pricemodify, e.g. 100.00 + (-5.00) = 95.00, and
                   // both columns must hold decimal text or Decimal.Parse throws. The subtotal
                   // below starts from price alone, without pricemodify, e.g. 120 - 10 fee - 5
                   // package - 3 card - 2 invoice = 100.
                   this.ordertotalprice = (Decimal.Parse(dt.Rows[0]["price"].ToString()) + Decimal.Parse(dt.Rows[0]["pricemodify"].ToString())).ToString();

                   //订单金额=商品小计+运费+包装费+贺卡费+发票费
                   this.productprice = (Decimal.Parse(orderprice) - Decimal.Parse(dt.Rows[0]["fee"].ToString()) - Decimal.Parse(dt.Rows[0]["productpackageprice"].ToString()) - Decimal.Parse(dt.Rows[0]["greetingcardprice"].ToString()) - Decimal.Parse(dt.Rows[0]["invoiceprice"].ToString())).ToString();

                   // Codes 0, 1 and 2 map to undisclosed, male and female. Any other value leaves
                   // sex empty.
                   switch (dt.Rows[0]["ReceiveSex"].ToString())
                   {
                       case "0":
                           this.sex = "保密";
                           break;
                       case "1":
                           this.sex = "男";
                           break;
                       case "2":
                           this.sex = "女";
                           break;
                   }


                   this.orderstatus = DatabaseProvider.GetInstance().GetOrderStatusByID(dt.Rows[0]["statusID"].ToString()); //查看订单状态


                   this.isinvoice = dt.Rows[0]["isinvoice"].ToString() == "1" ? "需要发票" : "不需要发票";
                   DataTable dp;

                    // ProductPackageID must be numeric text for long.Parse. When no package row
                    // matches, the page shows "未选择" (not selected); GreetingCardID below follows
                    // the same pattern.
                    dp = DatabaseProvider.GetInstance().GetProductPackageSearch(long.Parse(dt.Rows[0]["ProductPackageID"].ToString()), "");
                    if (dp.Rows.Count != 0)
                    {
                        this.package = dp.Rows[0]["Name"].ToString();
                    }
                    else
                    {
                        this.package = "未选择";
                    }

                    dp = DatabaseProvider.GetInstance().GetGreetingCardSearch(long.Parse(dt.Rows[0]["GreetingCardID"].ToString()), "");
                    if (dp.Rows.Count != 0)
                    {
                        this.greetingcard = dp.Rows[0]["Name"].ToString();
                    }
                    else
                    {
                        this.greetingcard = "未选择";
                    }


                   DataTable p = DatabaseProvider.GetInstance().GetPaymentByName(paymentname);//根据支付方式名称查询支付接口信息
                   if (p.Rows.Count != 0)//如果存在支付接口
                   {
                       //开始组合参数
                       try
                       {
                           string querystring = p.Rows[0]["QueryArray"].ToString();
                           // The pay string is built from the raw price column rather than
                           // ordertotalprice. Any exception from the factory or from GetPayStr is
                           // swallowed, which leaves paystr and payname empty.
                           paystr = PaymentFactory.GetInstance(paymentname).GetPayStr(cid, orderprice, querystring);
                           this.payname = p.Rows[0]["Name"].ToString();

                       }
                       catch
                       {
                       }
                   }
               }
        }
    }
}
