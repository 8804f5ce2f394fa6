namespace BrineRio.NewMember
{
    public partial class User_ChangeUserCard_Mange
    {
        protected global::System.Web.UI.WebControls.TextBox txtNumber;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.Button btnOK;
        protected global::System.Web.UI.WebControls.Button btnReturn;
        protected global::System.Web.UI.WebControls.Label lblUser;
    }
}
