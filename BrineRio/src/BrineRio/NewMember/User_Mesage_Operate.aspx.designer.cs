namespace BrineRio.NewMember
{
    public partial class User_Message_Operate
    {
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvOldPass;
        protected global::System.Web.UI.WebControls.TextBox txtContent;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvPass01;
        protected global::System.Web.UI.WebControls.Button btnSend;
        protected global::System.Web.UI.WebControls.Label lblParam;
        protected global::System.Web.UI.WebControls.Label lblSendSuccess;
        protected global::System.Web.UI.WebControls.Label lblChoice;
    }
}
