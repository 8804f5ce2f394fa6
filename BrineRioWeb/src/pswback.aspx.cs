/*
 * Password recovery page. On act=psw it checks the posted username, question and answer. When they
 * match, it emails a new random six-digit password and stores the password's MD5 hash.
 */
using System;
using System.Web;
using System.Web.UI;
using BrineRio.Common;
using BrineRio.Entity;
using BrineRio.Data;
using BrineRio.EmailSend;
using BrineRio.Config;

namespace BrineRio.Web
{
    public partial class pswback : BrineRio.Web.UI.TplPage
    {
        public pswback()
        {
            string act = utils.BrineRioRequest("act", "1");
            if (act == "psw")
            {
                FindPass();
            }
        }

        /// <summary>
        /// 找回密码
        /// </summary>
        private void FindPass()
        {
            string userName = BrineRio.Common.utils.BrineRioRequest("username", "1");
            string question = BrineRio.Common.utils.BrineRioRequest("question", "1");
            string result = BrineRio.Common.utils.BrineRioRequest("answer", "1");
            string pass = string.Empty;
            // Four bytes from the cryptographic generator form an unsigned integer; modulo 899999
            // plus 100000 gives a value from 100000 to 999998, e.g. a remainder of 12345 yields
            // "112345".
            byte[] randomBytes = new byte[4];
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(randomBytes);
            }
            pass = (100000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % 899999)).ToString();
            // GetUserQuestion returns "0" when the answer does not match; the password is
            // generated before this check in either case.
            if (BrineRio.Data.DatabaseProvider.GetInstance().GetUserQuestion(userName, question, result) != "0")
            {
                // The mail is sent before the stored password changes, so if sending throws here,
                // the old password stays in place.
                BrineRio.EmailSend.MailSend.GetInstance("Member").ProcessMailContent(new string[] { userName, "4", pass }, BrineRio.Data.DatabaseProvider.GetInstance().GetEmailConfigDefault());
                BrineRio.Data.DatabaseProvider.GetInstance().UpdateUserPass(userName, utils.MD5(pass));
                BrineRio.Common.utils.JsAlert("新密码已经发到您的注册邮箱内");

            }
            else
            {
                BrineRio.Common.utils.JsAlert("问题或答案错误，请重新填写");
            }
        }
    }
}
