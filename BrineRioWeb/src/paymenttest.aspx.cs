/*
 * Test page whose constructor writes the output of Encrypt for a fixed text, and then the output
 * of Decrypt, to the response, using the cipher object EncrpytFactory creates for "test".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.Config;
using BrineRio.Web.UI;


namespace BrineRio.Web
{
    public partial class testpayment : BrineRio.Web.UI.TplPage
    {
        public testpayment()
        {
            Rijndael_ crypt = EncrpytFactory.CreateInstance("test");
            HttpContext.Current.Response.Write(crypt.Encrypt("密的时候出现错误dfsfdsfd") + "<br>");
            HttpContext.Current.Response.Write(crypt.Decrypt(""));
        }
        /// <summary>
        /// Creates two payment factories, each located by an assembly name and a full type name,
        /// calls PayNow on each with the same sample arguments, and writes a blank line between
        /// their outputs.
        /// </summary>
        private void Pay()
        {
            //支付宝
            String AlipayType = "BrineRio.Alipay";
            String AlipayFactory = "BrineRio.Alipay.Alipay";
            AbstractPaymentFactory.GetInstance(AlipayType, AlipayFactory).PayNow("demo", "1111");

            HttpContext.Current.Response.Write("<br><br>");
            //中国银行
            String ChinaBankType = "BrineRio.ChinaBank";
            String ChinaBankFactory = "BrineRio.ChinaBank.ChinaBank";

            AbstractPaymentFactory.GetInstance(ChinaBankType, ChinaBankFactory).PayNow("demo", "1111");

        }
    }
}
