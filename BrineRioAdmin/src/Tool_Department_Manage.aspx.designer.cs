namespace BrineRio.Admin
{
    public partial class Tool_Department_Manage
    {
        protected global::System.Web.UI.WebControls.Button btnAddSubmit;
        protected global::System.Web.UI.WebControls.Button btnEditSubmit;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsDel;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.Panel PanelShow;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.TextBox txtShortName;
        protected global::System.Web.UI.WebControls.TextBox txtShortNameAdd;
    }
}
