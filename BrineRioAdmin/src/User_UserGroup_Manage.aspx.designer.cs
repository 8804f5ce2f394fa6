namespace BrineRio.Admin
{
    public partial class User_UserGroup_Manage
    {
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
    }
}
