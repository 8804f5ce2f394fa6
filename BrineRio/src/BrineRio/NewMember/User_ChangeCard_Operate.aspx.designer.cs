namespace BrineRio.NewMember
{
    public partial class User_ChangeCard_Operate
    {
        protected global::System.Web.UI.WebControls.Label lblNumber;
        protected global::System.Web.UI.WebControls.Label lblPriceCardPrice;
        protected global::System.Web.UI.WebControls.Label lblUserName;
        protected global::System.Web.UI.WebControls.Label lblUserCard;
        protected global::System.Web.UI.WebControls.Label lblCardPrice;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvPassword;
        protected global::System.Web.UI.WebControls.Button btnOK;
        protected global::System.Web.UI.WebControls.Button btnReturn;
        protected global::System.Web.UI.WebControls.Label lblParam;
    }
}
