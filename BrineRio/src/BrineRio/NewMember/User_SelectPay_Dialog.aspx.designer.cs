namespace BrineRio.NewMember
{
    public partial class User_SelectPay_Dialog
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.LinkButton btnSelect;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.HiddenField PageIndex;
        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
