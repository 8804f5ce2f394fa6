namespace BrineRio.NewMember
{
    public partial class index
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divzj0;
        protected global::System.Web.UI.WebControls.HiddenField Intpresen;
        protected global::System.Web.UI.WebControls.Label lblHui;
        protected global::System.Web.UI.WebControls.Label lblPay;
        protected global::System.Web.UI.WebControls.Label lblReCosume;
        protected global::System.Web.UI.WebControls.Label lblRgMember;
        protected global::System.Web.UI.WebControls.Label lblYou;
        protected global::System.Web.UI.WebControls.Label lblYuan;
        protected global::System.Web.UI.WebControls.Repeater rpActivity;
        protected global::System.Web.UI.WebControls.Repeater rpHelp;
        protected global::System.Web.UI.WebControls.Repeater RpLike;
        protected global::System.Web.UI.WebControls.Repeater rpNotice;
        protected global::System.Web.UI.WebControls.Repeater rpOrder;
        protected global::System.Web.UI.WebControls.TextBox txtContent;
    }
}
