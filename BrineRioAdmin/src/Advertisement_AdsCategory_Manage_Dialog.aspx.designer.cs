namespace BrineRio.Admin
{
    public partial class Advertisement_AdsCategory_Manage_Dialog
    {
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
    }
}
