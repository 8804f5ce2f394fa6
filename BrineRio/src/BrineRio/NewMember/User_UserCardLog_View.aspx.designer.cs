namespace BrineRio.NewMember
{
    public partial class User_UserCardLog_View
    {
        protected global::System.Web.UI.WebControls.Repeater rpShopCardList;
        protected PageList PageList1;
        protected global::System.Web.UI.WebControls.Label lblParam;
    }
}
