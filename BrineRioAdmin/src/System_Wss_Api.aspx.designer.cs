namespace BrineRio.Admin
{
    public partial class System_Wss_Api
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.Label lblAdd;
        protected System.Web.UI.WebControls.Label lbScript;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Button btnLogin;
        protected System.Web.UI.WebControls.Button btnReg;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.UserControl PageBottom;
    }
}
