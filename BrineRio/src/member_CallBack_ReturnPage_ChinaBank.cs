/*
 * Handles the buyer's return from a payment gateway. DataBinding loads the key from the
 * "ChinaBank" settings row, copies the posted fields into the page's fields and echoes two of them
 * into the response. It then checks v_md5str against an MD5 of the order id, status, amount,
 * currency and key. A matching signature with status "20" marks the order paid, tries the order
 * mail, flushes the cache and redirects to the order detail page; a mismatch redirects elsewhere.
 */
using System;
using BrineRio.Payment;
using BrineRio.Data;
using BrineRio.EmailSend;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using System.Data;
using System.Web.Security;

public partial class member_CallBack_ReturnPage_ChinaBank : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected string v_oid = "";
    protected string v_pstatus = "";
    protected string v_pstring = "";
    protected string v_pmode = "";
    protected string v_amount = "";
    protected string v_moneytype = "";
    protected string remark1 = "";
    protected string remark2 = "";
    protected string v_md5str = "";
    protected string status_msg = "";
 
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        DataBinding();
    }
    private void DataBinding()
    {
        string key = string.Empty;

        DataTable dt = DatabaseProvider.GetInstance().GetPaymentByName("ChinaBank");
        if (dt != null && dt.Rows.Count == 1)
        {
            // Item 1 of the comma-split settings text is the key; fewer than two items throws
            // IndexOutOfRangeException.
            string[] QueryArray = dt.Rows[0]["QueryArray"].ToString().Split(new char[] { ',' });
            key = QueryArray[1]; //支付密码
        }
        else
        {
            Response.Write("支付方式不存在！");
            return;
        }
        v_oid = Request.Form["v_oid"];
        v_pstatus = Request.Form["v_pstatus"];
        v_pstring = Request.Form["v_pstring"];
        v_pmode = Request.Form["v_pmode"];
        v_md5str = Request.Form["v_md5str"];
        v_amount = Request.Form["v_amount"];
        v_moneytype = Request.Form["v_moneytype"];
        remark1 = Request.Form["remark1"];
        remark2 = Request.Form["remark2"];

        // Values are joined with no separators: order A1, status 20, amount 9.90 and currency CNY
        // give "A1209.90CNY" followed by the key.
        String mac_str = v_oid + v_pstatus + v_amount + v_moneytype + key;

        Response.Write("v_md5str=" + v_md5str + ",");              //键值对签名
        Response.Write("v_pstatus=" + v_pstatus + ",");              //键值对签名


        // The hash is uppercased and compared exactly, so a lowercase v_md5str never matches.
        String md5_mac_str = FormsAuthentication.HashPasswordForStoringInConfigFile(mac_str, "md5").ToUpper();

        if (md5_mac_str == v_md5str)
        {
            // With a valid signature but any status other than "20", nothing happens beyond the
            // echoed text.
            if (v_pstatus.Equals("20"))
            {

                DatabaseProvider.GetInstance().UpdateOrderState(v_oid, "1", "网银支付成功！");

                // Mail errors are swallowed so the cache flush and redirect still run.
                try
                {
                    DataTable dtEmail = DatabaseProvider.GetInstance().GetEmailContentSearch("12");
                    string contentText = string.Empty;

                    if (dtEmail != null && dtEmail.Rows.Count > 0 && dtEmail.Rows[0]["IsAct"].ToString() == "1")
                    {
                        ISendProvider mail = MailSend.GetInstance("Order");
                        contentText = mail.ProcessMailContent(new string[] { v_oid, "12" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());
                    }
                }
                catch
                {
                }

                CacheManager cacheManager = CacheFactory.GetCacheManager();
                cacheManager.Flush();

                Response.Redirect("../../orderdetail.aspx?id=" + v_oid);
            }
        }
        else
        {
            // A mismatch goes to a relative path with an extra BrineRio segment, unlike the
            // success redirect.
            Response.Redirect("../../BrineRio/orderdetail.aspx?id=" + v_oid);
        }
    }
}
