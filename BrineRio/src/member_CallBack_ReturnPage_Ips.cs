/*
 * Handles the return from a payment gateway that reports the result as succ "Y" or "N". Page_Load
 * answers a missing or "N" succ with a failure message; otherwise DateBinding reads the fields. It
 * checks signature against a lowercase MD5 of the bill number, amount, date, succ, gateway bill
 * number, currency and merchant certificate key. Only succ "Y" with a matching signature marks the
 * order paid, tries the order mail and redirects; every other case writes nothing.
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
using BrineRio.EmailSend;

public partial class member_CallBack_ReturnPage_Ips : System.Web.UI.Page
{
    public string billNo;
    public string mercode;
    public string currency_type;
    public string amount;
    public string date;
    public string succ;
    public string msg;
    public string attach;
    public string ipsbillno;
    public string retencodetype;
    public string signature;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The null test comes first so Equals is never called on a missing value.
        if ((Request["succ"] == null) || Request["succ"].Equals("N"))
        {
            Response.Write("支付失败！");
        }
        else
        {
            DateBinding();
        }
    }

    private void DateBinding()
    {
         billNo = Request["billno"];//商户订单号
         mercode = Request["mercode"];//商户代码
         currency_type = Request["currency_type"];//币种
         amount = Request["amount"];//订单金额
         date = Request["date"];//订单日期
         succ = Request["succ"];//是否支付成功 Y:成功 N:失败
         msg = Request["msg"];//失败信息
         attach = Request["attach"];//附加信息
         ipsbillno = Request["ipsbillno"];//IPS确认码
         retencodetype = Request["retencodetype"];//加密方式 固定值：17
         signature = Request["signature"];//MD5摘要值
         string Key = "YOUR_IPS_MERCHANT_CERTIFICATE";

        // The values are joined with no separators in this order, and changing the order changes
        // the hash.
        String MD5str = (billNo + amount + date + succ + ipsbillno + currency_type + Key);
        // Lowercased and compared exactly, so signature must be lowercase hex.
        String SingMD5Str = FormsAuthentication.HashPasswordForStoringInConfigFile(MD5str, "MD5").ToLower();

        if (succ.Equals("Y") && SingMD5Str.Equals(signature))
        {
            int i = DatabaseProvider.GetInstance().UpdateOrderState(billNo, "1", "在线支付成功！");


            // Mail errors are caught and ignored so the redirect still runs.
            try
            {
                DataTable dtEmail = DatabaseProvider.GetInstance().GetEmailContentSearch("12");
                string contentText = string.Empty;

                if (dtEmail != null && dtEmail.Rows.Count > 0 && dtEmail.Rows[0]["IsAct"].ToString() == "1")
                {
                    ISendProvider mail = MailSend.GetInstance("Order");
                    contentText = mail.ProcessMailContent(new string[] { billNo, "12" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());
                }
            }
            catch
            {
            }


            Response.Redirect("../../orderdetail.aspx?id=" +  billNo);

           }
        
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }
}
