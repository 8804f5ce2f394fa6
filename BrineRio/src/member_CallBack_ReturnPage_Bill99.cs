/*
 * Handles the buyer's return from a payment gateway for an order. DateBinding loads the merchant
 * key from the stored payment settings and reads every gateway field. It rebuilds the signing
 * string with appendParam in a fixed order ending with the key, then compares its MD5 to signMsg.
 * A matching signature with payResult "10" marks the order paid, tries to send the order mail and
 * flushes the cache; every other outcome leaves the order as it was. All paths except a missing
 * settings row end by redirecting to the same order detail page held in rtnUrl.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.EmailSend;
using Microsoft.Practices.EnterpriseLibrary.Caching;

public partial class member_CallBack_ReturnPage_Bill99 : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected  void Page_Load(object sender, EventArgs e)
    {
        DateBinding();
    }
    private void DateBinding()
    {
        //页面就会接到2个值：(1)网银订单确认接收方（通过post方式）(2)网银订单传给商家的返回结果值（通过url方式传送）
        string merchantAcctId = Request["merchantAcctId"].ToString().Trim();      //快钱的：用户提交的合作商户号merchantAcctId
        string key="";
        DataTable dt = DatabaseProvider.GetInstance().GetPaymentByName("Bill99");
        // Exactly one settings row is required. Its QueryArray text is split on commas and item 1
        // is the key, so "A,B" yields "B", and text with no comma throws IndexOutOfRangeException.
        if (dt != null && dt.Rows.Count == 1)
        {
            string[] QueryArray = dt.Rows[0]["QueryArray"].ToString().Split(new char[] { ',' });
            key = QueryArray[1]; //支付密码
        }
        else
        {
            Response.Write("支付方式不存在！");
            return;
        }

        //相应报文版本号固定为1
        string version = Request["version"].ToString().Trim();       //人民币网关返回的版本:version
        //固定为1
        string language = Request["language"].ToString().Trim();     //人民币网关返回的语言版本:language      
        //固定为1
        string signType = Request["signType"].ToString().Trim();     //签名类型:signMSG
        //固定为1
        string payType = Request["payType"].ToString().Trim();       //支付方式
        //支付方式一般为00，银行卡支付时可以为10 信用卡、 11 储蓄卡
        string bankId = Request["bankId"].ToString().Trim();        //银行代码
        //银行编号如果支付方式为10（信用卡）或者11（储蓄卡），需要填充该字段
        string orderId = Request["orderId"].ToString().Trim();       //在快钱的第n个订单
        //商户订单号，商户生成的 订单号
        string orderTime = Request["orderTime"].ToString().Trim();     //商户提交给快钱的订单时间
        //商家订单提交时间（网关返回时间，格式：yyyymmddHHMMSS，例如：20080101123000）
        string orderAmount = Request["orderAmount"].ToString().Trim();      //商户订单提交的总金额                                                                         
        //商户订单总金额，整型，以分为单位。 例如：10元，提交时金额应为1000。
        string dealId = Request["dealId"].ToString().Trim();       //快钱交易号
        string bankDealId = Request["bankDealId"].ToString().Trim();//银行交易号（如果是快钱账户支付，这里就会为空？）
        //银行订单号，如果发生在银行支付环节，会有银行返回的订单号
        string dealTime = Request["dealTime"].ToString().Trim();      //商户提交给快钱的订单时间
        //商家订单提交时间，（网关返回时间，格式：yyyymmddHHMMSS，例如：20080101123000）
        string payAmount = Request["payAmount"].ToString().Trim();    //快钱交易金额
        //快钱实际交易金额，用户在线支付的实际金额
        string fee = Request["fee"].ToString().Trim();            //快钱收取商户费率
        //一般为0
        string ext1 = Request["ext1"].ToString().Trim();           //扩展字段1
        //一般为空
        string ext2 = Request["ext2"].ToString().Trim();           //扩展字段2
        //一般为空
        string payResult = Request["payResult"].ToString().Trim();          //支付结果
        //10表示支付成功，11表示支付失败。一般返回10
        string errCode = Request["errCode"].ToString().Trim();        //错误代码
        //快钱的错误代码，如果支付失败，可以通过该字段查询具体的错误类型
        string signMsg = Request["signMsg"].ToString().Trim();       //签名msg

        //以下方案是加密字段的生成方式
        string merchantString = "";
        // The field order here is the signing order and must not change. appendParam drops empty
        // values, so with bankId empty the string runs "...payType=00&orderId=..." with no bankId
        // pair.
        merchantString = appendParam(merchantString, "merchantAcctId", merchantAcctId);
        merchantString = appendParam(merchantString, "version", version);
        merchantString = appendParam(merchantString, "language", language);
        merchantString = appendParam(merchantString, "signType", signType);
        merchantString = appendParam(merchantString, "payType", payType);
        merchantString = appendParam(merchantString, "bankId", bankId);
        merchantString = appendParam(merchantString, "orderId", orderId);
        merchantString = appendParam(merchantString, "orderTime", orderTime);
        merchantString = appendParam(merchantString, "orderAmount", orderAmount);
        merchantString = appendParam(merchantString, "dealId", dealId);
        merchantString = appendParam(merchantString, "bankDealId", bankDealId);
        merchantString = appendParam(merchantString, "dealTime", dealTime);
        merchantString = appendParam(merchantString, "payAmount", payAmount);
        merchantString = appendParam(merchantString, "fee", fee);
        merchantString = appendParam(merchantString, "ext1", ext1);
        merchantString = appendParam(merchantString, "ext2", ext2);
        merchantString = appendParam(merchantString, "payResult", payResult);
        merchantString = appendParam(merchantString, "errCode", errCode);
        // The key joins as a last "key=..." pair, and the whole string is then hashed with MD5.
        // HashPasswordForStoringInConfigFile returns uppercase hex, and both sides are uppercased,
        // so the comparison ignores case.
        merchantString = appendParam(merchantString, "key", key);

        //生成外部系统的效验md5信息 
        string merchantSignMsgVal = FormsAuthentication.HashPasswordForStoringInConfigFile(merchantString, "MD5");
        //人民币网关签名信息
        //如果人民币网关签名信息与外部系统生成的效验md5 信息一致，则认为人民币网关返回的结果可靠
        if (signMsg.ToUpper() == merchantSignMsgVal.ToUpper())
        {
            // Only "10" changes the order. Any other value, such as "11", only sets the return
            // URL.
            switch (payResult)
            {
                case "10":
                    DatabaseProvider.GetInstance().UpdateOrderState(orderId, "1", "快钱支付成功！");

                    // Mail errors are caught and ignored, so a failed mail never stops the state
                    // change already made or the redirect.
                    try
                    {
                        DataTable dtEmail = DatabaseProvider.GetInstance().GetEmailContentSearch("12");
                        string contentText = string.Empty;

                        // Mail goes out only when template "12" exists and its IsAct column is
                        // "1".
                        if (dtEmail != null && dtEmail.Rows.Count > 0 && dtEmail.Rows[0]["IsAct"].ToString() == "1")
                        {
                            ISendProvider mail =MailSend.GetInstance("Order");
                            contentText = mail.ProcessMailContent(new string[] { orderId, "12" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());
                        }
                    }
                    catch
                    { 
                    }

                    this.rtnUrl = "../../orderdetail.aspx?id=" + orderId;

                    // Flush removes every item from the default cache manager after a successful
                    // payment.
                    CacheManager cacheManager = CacheFactory.GetCacheManager();
                    cacheManager.Flush();
                    break;
                default:
                    this.rtnUrl = "../../orderdetail.aspx?id=" + orderId;
                    break;
            }
        }
        else
        {
            // A signature mismatch redirects to the same page without touching the order.
            this.rtnUrl = "../../orderdetail.aspx?id=" + orderId;
        }
        // Redirect with its default argument ends the response by raising ThreadAbortException.
        Response.Redirect(rtnUrl);
    }
    /*
 * 功能： 拼接加密字段方法
 * @param returnStr 返回的字符串
 * @param paramId 字段的名称
 * @param paramValue 字段的值
 * @return 返回拼接后的结果
 */
    private string appendParam(string returnStr, string paramId, string paramValue)
    {
        // Skips a pair whose value is empty and puts "&" only between pairs. ("", "a", "1") gives
        // "a=1", then ("a=1", "b", "") stays "a=1", and ("a=1", "c", "3") gives "a=1&c=3".
        if (returnStr != "")
        {
            if (paramValue != "")
            {
                returnStr += "&" + paramId + "=" + paramValue;
            }
        }
        else
        {
            if (paramValue != "")
            {
                returnStr = paramId + "=" + paramValue;
            }
        }
        return returnStr;
    }
    /// <summary>
    /// Set by every branch of the signature check before the final redirect.
    /// </summary>
    private string rtnUrl = "";
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }
}
