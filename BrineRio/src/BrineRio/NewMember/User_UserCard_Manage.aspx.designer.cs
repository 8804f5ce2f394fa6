namespace BrineRio.NewMember
{
    public partial class User_UserCard_Manage
    {
        protected global::System.Web.UI.WebControls.Label lblNumber;
        protected global::System.Web.UI.WebControls.Button btnChangePassword;
        protected global::System.Web.UI.WebControls.Button btnChangeUserCard;
        protected global::System.Web.UI.WebControls.Label lblCardPrise;
        protected global::System.Web.UI.WebControls.Label lblCredit;
        protected global::System.Web.UI.WebControls.Label lblEndDate;
        protected global::System.Web.UI.WebControls.Button BtnDelete2;
        protected global::System.Web.UI.WebControls.LinkButton btnAdd;
        protected global::System.Web.UI.WebControls.Repeater rpShopCardList;
        protected global::System.Web.UI.WebControls.Repeater Repeater1;
        protected global::System.Web.UI.WebControls.Label lblParam;
        protected global::System.Web.UI.WebControls.Label lblDelete;
        protected global::System.Web.UI.WebControls.Label lblUserNoWork;
        protected global::System.Web.UI.WebControls.Label lblCardLock;
        protected global::System.Web.UI.WebControls.Label lblCartHave;
        protected global::System.Web.UI.WebControls.Label lblChoice;
    }
}
