namespace BrineRio.Admin
{
    public partial class System_WDGJApi_Operate
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cbIsUsed;
        protected global::System.Web.UI.WebControls.TextBox txtWDGJCode;
    }
}
