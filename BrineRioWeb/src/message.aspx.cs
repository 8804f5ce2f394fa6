/*
 * Guestbook page. For a request with act=gbook it checks the verification code if that check is
 * enabled, stores the posted message with the client IP, and shows a success alert pointing back
 * to message.aspx. config is read first because the code check and GetInfo both depend on its
 * flags.
 */
using System.Web;
using System.Web.UI;
using BrineRio.Common;
using BrineRio.Config;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.Web
{
    public partial class message : BrineRio.Web.UI.TplPage
    {
        public BaseConfig config;
        public message()
        {
            config = DatabaseProvider.GetInstance().ReadBaseConfig();
            string act = BrineRio.Common.utils.BrineRioRequest("act", "1");
            string verify = BrineRio.Common.utils.BrineRioRequest("verify", "1");

            if (act == "gbook")
            {
                // SafeCode_Message "0" enables the check; on a mismatch the message is not stored.
                if (config.SafeCode_Message.Value == "0")
                {
                    string verifyCode = utils.GetVerifyCode();
                    if (verify != verifyCode)
                    {
                        utils.JsAlert("验证码不正确！");
                        return;
                    }
                }
                RecordGbook();
                // Runs only after RecordGbook returns.
                utils.JsAlert("留言发布成功", BaseConfig.VirtualPath + "message.aspx");
            }
        }



        private void RecordGbook()
        {
            DatabaseProvider.GetInstance().InsertNewGbook(GetInfo(), utils.GetTrueIp());
        }
        private Gbook GetInfo()
        {
            Gbook model = new Gbook();

            // Each posted field passes through wipeScript before it is stored.
            model.Title = BrineRio.Common.utils.wipeScript(BrineRio.Common.utils.BrineRioRequest("Title", "1"));
            model.Content = BrineRio.Common.utils.wipeScript(BrineRio.Common.utils.BrineRioRequest("Content", "1"));
            model.Email = BrineRio.Common.utils.wipeScript(BrineRio.Common.utils.BrineRioRequest("Email", "1"));
            model.Telephone = BrineRio.Common.utils.wipeScript(BrineRio.Common.utils.BrineRioRequest("Telephone", "1"));
            model.MenuID = BrineRio.Common.utils.wipeScript(BrineRio.Common.utils.BrineRioRequest("MenuID", "1"));
            if (this.IsLogin())
            {
                model.UserName = this.LoginID;
            }
            else
            {
                model.UserName = "未注册用户";
            }
            // IsNetbookCheck "0" saves the entry with IsPass 0; any other value saves it with
            // IsPass 1.
            if (config.IsNetbookCheck.Value == "0")
            {
                model.IsPass = 0;
            }
            else
            {
                model.IsPass = 1;
            }

            return model;
        }
    }
}
