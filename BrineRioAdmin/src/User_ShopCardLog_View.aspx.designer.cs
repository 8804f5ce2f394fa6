namespace BrineRio.Admin
{
    public partial class User_ShopCardLog_View
    {
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.Label lblNumber;
    }
}
