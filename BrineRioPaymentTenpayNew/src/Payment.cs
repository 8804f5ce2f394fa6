/*
 * Builds an HTML form that posts a guaranteed-transaction payment request to the Tenpay gateway,
 * and supplies fixed metadata about this gateway through the IPayment members. GetPayStr splits
 * the comma-separated configuration into seller, key and image path, converts the price to cents
 * and loads them into a MediPayRequest. It then writes every parameter that request holds as a
 * hidden input. GetNowUrl supplies the host used in the callback URLs, so both methods need a live
 * HttpContext.Current.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using tenpay;
using BrineRio.Payment;
namespace BrineRio.Payment.TenpayNew
{
    public class Payment : IPayment
    {

        /// <summary>
        /// 配置信息的框架代码，例如需要支付的图片路径
        /// </summary>
        /// <returns></returns>
        public string GetQuery()
        {
            return @"支付图片,私钥,客户号";
        }

        /// <summary>
        /// 获得支付接口的支付字符串
        /// </summary>
        /// <param name="OrderName">订单名称</param>
        /// <param name="TotalPrice">价格，字符</param>
        /// <param name="QueryArray">查询字符串，跟GetQuery()方法的返回对应</param>
        /// <returns></returns>
        public string GetPayStr(string OrderName, string TotalPrice, string QueryArray)
        {
            string VirtualPath = PaymentFactory.GetVirtualPath();
            StringBuilder sHtml = new StringBuilder();

            // The gateway takes whole cents: "12.50" becomes 1250.00, and removing ".00" turns it
            // into "1250". decimal.Parse throws on text that is not a number.
            decimal paygold = decimal.Parse(TotalPrice) * 100;
            string pay = paygold.ToString().Replace(".00", "");

            /* 设置QueryArray,分离配置信息，获得需要的数组 */
            string _QueryArray = QueryArray;
            string[] array = _QueryArray.Split(',');
            // Any configuration without exactly three parts becomes three empty strings. For
            // example, "a,b" gives ["", "", ""], so indexes 0 to 2 below never go out of range.
            if (array.Length != 3)
            {
                string error = @",,";
                array = error.Split(',');
            }


            //---------------------------------------
            //设置财付通（担保交易）接口参数
            //---------------------------------------
            string chnid = "YOUR_CHANNEL_ID";

            // The first configuration part is sent as the seller, the second becomes the signing
            // key and the third is the button image path.
            string seller = array[0];

            string key = array[1];

            //交易单号（每次请求都不同，要求唯一）
            string strReq = string.Empty;

            DateTime s = DateTime.Now;

            string time = s.ToString("HHmmss");

            strReq = "" + time + TenpayUtil.BuildRandomStr(4);

            //商家订单号
            string mchVno = strReq;

            //返回URL
            string url = "http://" + this.GetNowUrl() + VirtualPath + "member/CallBack/ReturnPage_TenpayNewServer.aspx";

            //显示URL
            string showUrl = "http://" + this.GetNowUrl() + VirtualPath + "member/CallBack/ReturnPage_TenpayNew.aspx";

            //创建MediPayRequest对象
            MediPayRequest reqHandler = new MediPayRequest(HttpContext.Current);
            // The key goes in before init() and before any parameter is added, which is the order
            // this request object is driven in here.
            reqHandler.setKey(key);

            reqHandler.init();

            reqHandler.setParameter("chnid", chnid);
            reqHandler.setParameter("seller", seller);
            reqHandler.setParameter("mch_vno", OrderName);
            reqHandler.setParameter("mch_returl", url);
            reqHandler.setParameter("show_url", showUrl);
            reqHandler.setParameter("mch_name", OrderName);
            reqHandler.setParameter("mch_desc", "订单号：" + OrderName);
            // This is the cent string from above, not the TotalPrice text the caller passed in.
            reqHandler.setParameter("mch_price", pay); //总金额

            reqHandler.setParameter("encode_type", "2");
            reqHandler.setParameter("transport_desc", "");
            reqHandler.setParameter("transport_fee", "0");

            reqHandler.setParameter("need_buyerinfo", "1");
            reqHandler.setParameter("mch_type", "1");
            reqHandler.setParameter("attach", "");

            // 获取请求带参数的url（作参考）
            string requestUrl = reqHandler.getRequestURL();
            //---------------------------------------

            sHtml.Append(@"<form method=""post" + "\" target='_blank' action=\"" + reqHandler.getGateUrl() + "\" >\n");

            // The form carries every parameter the request object holds, not just the ones set
            // above. Hashtable enumeration order is unspecified, so the order of the hidden fields
            // can vary.
            Hashtable map = reqHandler.getAllParameters();
            foreach (DictionaryEntry de in map)
            {
                sHtml.Append("<input type=\"hidden\" name=\"" + de.Key + "\" value=\"" + de.Value + "\" >\n");
            }

            //图片
            sHtml.Append("<input type='image' src='" + VirtualPath + array[2] + "'>\n");

            sHtml.Append("</form>\n");
            return sHtml.ToString();
        }

        /// <summary>
        /// 获取当前URL
        /// </summary>
        public string GetNowUrl()
        {
            string str = string.Empty;
            string pattern = @"http://(?<domain>[^\/]*)";
            str = HttpContext.Current.Request.Url.ToString();
            Regex re = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m = re.Match(str);
            return m.Groups["domain"].Value;
        }

        /// <summary>
        /// 获取支付接口的名称
        /// </summary>
        /// <returns></returns>
        public string Name()
        {
            return @"财付通在线支付(担保交易)";
        }

        /// <summary>
        /// 获取支付接口的说明
        /// </summary>
        /// <returns></returns>
        public string Description()
        {
            return @"财付通网站 (www.tenpay.com) 作为功能强大的支付平台，是由中国最早、最大的互联网即时通信软件开发商腾讯公司创办，为最广大的QQ用户群提供安全、便捷、简单的在线支付服务。";
        }

        /// <summary>
        /// 数据库保存的默认的说明
        /// </summary>
        /// <returns></returns>
        public string DefaultDescription()
        {
            // This is the same text as Description() with an HTML registration link appended, so
            // whatever displays it must render it as markup.
            return @"财付通网站 (www.tenpay.com) 作为功能强大的支付平台，是由中国最早、最大的互联网即时通信软件开发商腾讯公司创办，为最广大的QQ用户群提供安全、便捷、简单的在线支付服务。<a href=""http://union.tenpay.com/mch/mch_register.shtml?sp_suggestuser=YOUR_CHANNEL_ID"" target=""_blank"" style=""font-weight:bold; color:#CC0000"">立即注册</a>";
        }

        /// <summary>
        /// 获取支付接口的版本
        /// </summary>
        /// <returns></returns>
        public string Version()
        {
            // Version() returns a fixed string, and Author() and Url() below likewise return
            // constants. None of them reads the configuration or the request.
            return "V3.0";
        }

        /// <summary>
        /// 获取支付接口的作者
        /// </summary>
        /// <returns></returns>
        public string Author()
        {
            return @"BrineRio Team";
        }

        /// <summary>
        /// 获取支付接口的提交方式
        /// </summary>
        /// <returns></returns>
        public string Url()
        {
            return @"http://www.tenpay.com/";
        }
    }
}
