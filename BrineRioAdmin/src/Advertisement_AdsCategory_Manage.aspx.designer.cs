namespace BrineRio.Admin
{
    public partial class Advertisement_AdsCategory_Manage
    {
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
    }
}
