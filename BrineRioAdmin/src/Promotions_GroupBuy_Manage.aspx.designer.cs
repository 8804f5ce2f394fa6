namespace BrineRio.Admin
{
    public partial class Promotions_GroupBuy_Manage
    {
        protected global::System.Web.UI.WebControls.Button btnSetEnd;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.TextBox txtEnd01;
        protected global::System.Web.UI.WebControls.TextBox txtEnd02;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.TextBox txtProductName;
        protected global::System.Web.UI.WebControls.TextBox txtStart01;
        protected global::System.Web.UI.WebControls.TextBox txtStart02;
    }
}
