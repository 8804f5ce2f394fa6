namespace BrineRio.Admin
{
    public partial class Other_Vote_Manage
    {
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
    }
}
