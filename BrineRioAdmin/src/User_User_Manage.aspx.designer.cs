namespace BrineRio.Admin
{
    public partial class User_User_Manage
    {
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
    }
}
