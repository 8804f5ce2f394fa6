namespace BrineRio.NewMember
{
    public partial class User_UserCardPassword
    {
        protected global::System.Web.UI.WebControls.TextBox txtOldPass;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvOldPass;
        protected global::System.Web.UI.WebControls.TextBox txtPass01;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvPass01;
        protected global::System.Web.UI.WebControls.TextBox txtPass02;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvPass02;
        protected global::Sample.Web.UI.Compatibility.CompareValidator cpvPass;
        protected global::System.Web.UI.WebControls.Button btnChgPsw;
        protected global::System.Web.UI.WebControls.Button btnReturn;
        protected global::System.Web.UI.WebControls.Label lblNoCard;
        protected global::System.Web.UI.WebControls.Label lblPwdPass;
    }
}
