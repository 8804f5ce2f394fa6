namespace BrineRio.Admin
{
    public partial class Tool_Role_Manage
    {
        protected global::System.Web.UI.WebControls.Button btnAddSubmit;
        protected global::System.Web.UI.WebControls.Button btnEditSubmit;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsDel;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.Panel PanelShow;
        protected global::System.Web.UI.WebControls.TextBox txtNameAdd;
        protected global::System.Web.UI.WebControls.TextBox txtRoleName;
        protected global::System.Web.UI.WebControls.TextBox txtShortAdd;
    }
}
