/*
 * Shows the buyer the result of a payment on the page the payment site sends them to. After
 * isTenpaySign accepts the reply under the key, a retcode of "0" with status 3 prints a success
 * line and the merchant order number. Other status values print a generic error, and other
 * retcodes or rejected signatures print failure text.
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
    public class show_url : System.Web.UI.Page
    {


        private void Page_Load(object sender, EventArgs e)
        {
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

                string contents = "";

                //处理成功
                if ("0".Equals(retcode))
                {
                    // As in return_url, int.Parse throws on a missing or non-numeric status.
                    var statusCode = int.Parse(status);

                    // Only 3 counts as success here. Statuses that return_url lists as
                    // intermediate, such as waiting for payment, also fall into the error branch.
                    if (statusCode == 3)
                    {
                        contents = "支付成功";
                        Response.Write(contents + "<br/>");
                        Response.Write("商家定单号:" + mch_vno + "(根据此定单号进行查询)<br/>");
                    }
                    else {
                        contents = "异常错误";
                        Response.Write(contents + "<br/>"); 
                    
                    }




                   
                   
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
            // Attaches Page_Load to Load before the base Init runs.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }
    }
}
