/*
 * Builds a payment request for one order and writes a link to it as the page's only output. On
 * load it derives an order number from the clock and a random suffix, and gives a key and a series
 * of named order fields to a MediPayRequest bound to the current HTTP context. It then wraps the
 * URL returned by getRequestURL in an anchor tag. OnInit attaches Page_Load to the Load event,
 * which the page lifecycle raises after Init.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace tenpay
{
    public class index : System.Web.UI.Page
    {
        private void Page_Load(object sender, EventArgs e)
        {
            string key = "YOUR_KEY";
            string chnid = "YOUR_CHNID";
            string seller = "YOUR_SELLER";
            // The order number is the hour, minute and second followed by a random suffix from
            // BuildRandomStr, so a request made at 14:05:09 starts with "140509". The time part
            // repeats every day, so only the suffix keeps apart orders made in the same second.
            string strReq = DateTime.Now.ToString("HHmmss") + TenpayUtil.BuildRandomStr(4);
            // The same value is sent as both the order number and the product name below.
            string mch_vno = strReq;
            //return_url页面地址
            string return_url = "http://localhost/tenpay/return_url.aspx";
            //show_url页面地址
            string show_url = "http://localhost/tenpay/show_url.aspx";
            MediPayRequest packageReqHandler = new MediPayRequest(Context);


            // The key is set first, init runs next, and only after that are parameters added; the
            // page keeps this order.
            packageReqHandler.setKey(key);
            // 设置支付命令请求参数   
            packageReqHandler.init();
            packageReqHandler.setParameter("chnid", chnid);
            packageReqHandler.setParameter("seller", seller);
 
            //商家订单号,长度小于32
            packageReqHandler.setParameter("mch_vno", mch_vno);
            //支付完成后跳转的URL
            packageReqHandler.setParameter("mch_returl", return_url);
            //支付完成后，前台展示的URL，通知处理完成后会跳转的URL
            packageReqHandler.setParameter("show_url", show_url);
            //商品名称
            packageReqHandler.setParameter("mch_name", mch_vno);
            //商品描述
            packageReqHandler.setParameter("mch_desc", "tenpay测试");
            //商品价格
            packageReqHandler.setParameter("mch_price", "1");
            //参数编码方式：0:GB2312;1:UTF-8,3:BIG5
            packageReqHandler.setParameter("encode_type", "1");
            //物流费说明
            packageReqHandler.setParameter("transport_desc", "EMS快递");
            //物流费用
            packageReqHandler.setParameter("transport_fee", "1"); 
            //是否需要收件人信息
            packageReqHandler.setParameter("need_buyerinfo", "1");
            //mch_type 支持无并理渠道类型 0:标准支付模式（即时到帐）， 2:支持物流/优惠券/用户信息模式
            packageReqHandler.setParameter("mch_type", "2"); 
            packageReqHandler.setParameter("attach", ""); 

           

            //获取提交的URL
            string requestUrl = packageReqHandler.getRequestURL();
            string url = "<a target=\"_blank\" href=\"" + requestUrl + "\">财付通支付</a>";
            // The anchor opens the payment page in a new tab.
            Response.Write(url);
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }
    }
}
