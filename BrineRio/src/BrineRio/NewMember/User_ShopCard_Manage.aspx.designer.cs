namespace BrineRio.NewMember
{
    public partial class User_ShopCard_Manage
    {
        protected global::System.Web.UI.WebControls.Button BtnDelete2;
        protected global::System.Web.UI.WebControls.Repeater rpShopCardList;
        protected global::System.Web.UI.WebControls.Button BtnDelete;
        protected PageList PageList1;
        protected global::System.Web.UI.WebControls.Label lblParam;
        protected global::System.Web.UI.WebControls.Label lblDelete;
    }
}
