namespace BrineRio.NewMember
{
    public partial class User_Email_Manage
    {
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.Label lblEmail;
        protected global::System.Web.UI.WebControls.DropDownList drpQuestion;
        protected global::System.Web.UI.WebControls.TextBox txtAnswer;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvEmail;
        protected global::System.Web.UI.WebControls.Button btnChgAnswer;
        protected global::System.Web.UI.WebControls.Label lblSuccess;
        protected global::System.Web.UI.WebControls.Label lblFail;
        protected global::System.Web.UI.WebControls.Label lblMailSend;
        protected global::System.Web.UI.WebControls.Label lblMailFail;
    }
}
