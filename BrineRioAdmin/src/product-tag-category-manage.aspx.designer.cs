namespace BrineRio.Admin
{
    public partial class Template_Lable_Category_Manage
    {
        protected global::System.Web.UI.WebControls.Panel AddField;
        protected global::System.Web.UI.WebControls.Button btnAddSubmit;
        protected global::System.Web.UI.WebControls.Button btnEditSubmit;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.TextBox txtName;
    }
}
