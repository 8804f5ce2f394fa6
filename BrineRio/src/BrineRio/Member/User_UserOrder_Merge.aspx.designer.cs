namespace BrineRio.Member
{
    public partial class User_UserOrder_Merge
    {
        protected global::System.Web.UI.WebControls.Label lblToOrder;
        protected global::System.Web.UI.WebControls.TextBox txtToOrder;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.DropDownList ddlToOrder;
        protected global::System.Web.UI.WebControls.Label lblFromOrder;
        protected global::System.Web.UI.WebControls.TextBox txtFromOrder;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.DropDownList ddlFromOrder;
        protected global::System.Web.UI.WebControls.Label lblShowHelp;
        protected global::System.Web.UI.WebControls.Button btnMerge;
        protected global::System.Web.UI.WebControls.Label lblShowResult;
    }
}
