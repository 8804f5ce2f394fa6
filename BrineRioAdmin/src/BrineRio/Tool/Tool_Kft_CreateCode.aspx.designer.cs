namespace BrineRio.Tool
{
    public partial class Tool_Kft_CreateCode
    {
        protected global::System.Web.UI.WebControls.Label lblAdd;

        protected global::System.Web.UI.WebControls.Label lbScript;

        protected global::System.Web.UI.WebControls.Panel Panel1;

        protected global::System.Web.UI.WebControls.Button btnReg;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.UserControl PageBottom;
    }
}
