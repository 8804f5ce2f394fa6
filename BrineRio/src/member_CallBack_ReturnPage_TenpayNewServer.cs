/*
 * Handles the server-to-server notice from the tenpay gateway for secured trades. It loads the key
 * from the same "TenpayNew" settings row as the return page and has MediPayResponse check the
 * signature. For retcode "0" it acts on status: 5 sets order state "5" and tries the order mail,
 * while other statuses change nothing. doShow is called for every signed notice with retcode "0",
 * failed checks write a plain message instead, and the cache is not flushed here.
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
using tenpay;
using BrineRio.EmailSend;

public partial class member_CallBack_ReturnPage_TenpayNewServer : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }

    /// <summary>
    /// 财付通即时到账通知
    /// 
    /// 程序执行完后必须打印输出“success”（不包含引号）。
    /// 如果商户反馈给财付通的字符不是success这7个字符，
    /// 财付通服务器会不停地重试通知，直到超过24小时36分，财付通服务器不会再进行通知。
    /// 
    /// </summary>
    protected  void Page_Load(object sender, System.EventArgs e)
    {
        DataTable dt = DatabaseProvider.GetInstance().GetPaymentByName("TenpayNew");
        if (dt.Rows.Count == 0)
        {
            return;
        }
        // The ",,," suffix keeps QueryArrays[1] in range when the stored text has no comma.
        string QueryArray = dt.Rows[0]["QueryArray"].ToString() + ",,,";
        string[] QueryArrays = QueryArray.Split(new char[] { ',' });
        string key = QueryArrays[1];
        MediPayResponse resHandler = new MediPayResponse(HttpContext.Current);
        resHandler.setKey(key);

        if (resHandler.isTenpaySign())
        {

            String retcode = resHandler.getParameter("retcode");
            String status = resHandler.getParameter("status");
            string out_trade_no = resHandler.getParameter("mch_vno");

            if ("0".Equals(retcode))
            {
                // int.Parse throws on a non-numeric status. There is no default case, so statuses
                // other than 5 leave the order unchanged.
                switch (int.Parse(status))
                {
                    case 5:
                        DatabaseProvider.GetInstance().UpdateOrderState(out_trade_no, "5", "财富通(担保交易)买家已确认！");

                        // Mail errors are caught and ignored so doShow still runs.
                        try
                        {
                            DataTable dtEmail = DatabaseProvider.GetInstance().GetEmailContentSearch("12");
                            string contentText = string.Empty;

                            if (dtEmail != null && dtEmail.Rows.Count > 0 && dtEmail.Rows[0]["IsAct"].ToString() == "1")
                            {
                                ISendProvider mail = MailSend.GetInstance("Order");
                                contentText = mail.ProcessMailContent(new string[] { out_trade_no, "12" }, DatabaseProvider.GetInstance().GetEmailConfigDefault());
                            }
                        }
                        catch
                        {
                        }
                        break;
                }

                // Runs after the switch for any status, including ones that changed nothing.
                resHandler.doShow();

            }
            else
            {
                Response.Write("支付失败");
            }
        }
        else
        {
            Response.Write("认证签名失败");
        }


    }
}
