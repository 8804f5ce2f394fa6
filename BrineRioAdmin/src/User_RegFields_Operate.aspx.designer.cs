namespace BrineRio.Admin
{
    public partial class User_RegFields_Operate
    {
        protected global::System.Web.UI.WebControls.TextBox txtFieldName;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsNeed;
        protected global::System.Web.UI.WebControls.DropDownList ddlInputType;
        protected global::System.Web.UI.WebControls.TextBox txtInputValue;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsShow;
        protected global::BrineRio.Control.NumberBox txtOrderID;
        protected global::System.Web.UI.WebControls.Button btnAddSubmit;
        protected global::System.Web.UI.WebControls.HiddenField IsEdit;
    }
}
