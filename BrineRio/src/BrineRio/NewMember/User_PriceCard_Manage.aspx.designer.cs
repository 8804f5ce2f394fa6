namespace BrineRio.NewMember
{
    public partial class User_PriceCard_Manage
    {
        protected global::System.Web.UI.WebControls.Button BtnDelete2;
        protected global::System.Web.UI.WebControls.Repeater rpShopCardList;
        protected global::System.Web.UI.WebControls.Button BtnDelete;
        protected global::BrineRio.NewMember.PageList PageList1;
        protected global::System.Web.UI.WebControls.Label lblParam;
        protected global::System.Web.UI.WebControls.Label lblDelete;
        protected global::System.Web.UI.WebControls.Label lblUserNoWork;
        protected global::System.Web.UI.WebControls.Label lblCardLock;
        protected global::System.Web.UI.WebControls.Label lblCartHave;
        protected global::System.Web.UI.WebControls.Label lblChoice;
    }
}
