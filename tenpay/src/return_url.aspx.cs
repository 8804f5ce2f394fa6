/*
 * Handles the browser's return from the payment site. A MediPayResponse reads the reply from the
 * current context. Only when isTenpaySign accepts it under the key are retcode, status and mch_vno
 * read. A retcode of "0" leads to a switch on the status and then to doShow; any other retcode, or
 * a rejected signature, writes a short failure text instead.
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
    public class return_url : System.Web.UI.Page
    {

        private void Page_Load(object sender, EventArgs e)
        {
            // This is the same key that index.aspx.cs sets on its request, and the signature check
            // below runs under it.
            string key = "YOUR_KEY";
            //应答处理部分
            //创建responsehandler
            MediPayResponse resHandler = new MediPayResponse(Context);
            //设置密钥
            resHandler.setKey(key);
            //判断签名
            if (resHandler.isTenpaySign())
            {
                //状态码
                string retcode = resHandler.getParameter("retcode");
                //交易状态(3:成功)
                string status = resHandler.getParameter("status");
                //商家定单号 
                string mch_vno = resHandler.getParameter("mch_vno");

                //处理成功
                if ("0".Equals(retcode))
                {
                    // int.Parse throws if status is missing or is not a whole number, so a signed
                    // reply with retcode "0" must carry a numeric status to reach doShow.
                    int statusCode = int.Parse(status);
                    // Every case, default included, only breaks, so the status does not change
                    // what follows: doShow runs for any signed reply with retcode "0".
                    switch (statusCode)
                    {
                        //支付成功
                        case (int)TenpayTradeState.Success:
                            break;
                        //等待支付
                        case (int)TenpayTradeState.WaitPay:
                            break;
                        //待处理(中间状态，用户可以不用理会)
                        case (int)TenpayTradeState.WaitHandle:
                            break;
                        //已发货
                        case (int)TenpayTradeState.Delivered:
                            break;
                        //退款(该api没有使用此功能 ，也不会回传此状态)
                        case (int)TenpayTradeState.Refunded:
                            break;
                        //确认成功(中间状态，用户可以不用理会)
                        case (int)TenpayTradeState.Finished:
                            break;
                        //交易失败
                        case (int)TenpayTradeState.Fail:
                            break;
                        //退款中(该api没有使用此功能 ，也不会回传此状态)
                        case (int)TenpayTradeState.Refunding:
                            break;
                        //支付异常(中间状态，用户可以不用理会)
                        case (int)TenpayTradeState.PayException:
                            break;
                        //收件人信息填写失败(中间状态，用户可以不用理会)
                        case (int)TenpayTradeState.RecverInfoFail:
                            break;
                        default:
                            break;
                    }
                    //显示交易信息并给财付通后台回应显示成功
                    resHandler.doShow();
                }
                else
                {
                    //返回错误信息给用户
                    Response.Write("支付失败");
                }
            }
            else
            {
                //返回错误信息给用户
                Response.Write("认证签名失败");
            }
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
