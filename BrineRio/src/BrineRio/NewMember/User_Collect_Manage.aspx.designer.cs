namespace BrineRio.NewMember
{
    public partial class User_Collect_Manage
    {
        protected global::System.Web.UI.WebControls.Button BtnDelete2;
        protected global::System.Web.UI.WebControls.Repeater rpUserCollect;
        protected global::System.Web.UI.WebControls.Button BtnDelete;
        protected global::BrineRio.NewMember.PageList PageList1;
        protected global::System.Web.UI.WebControls.Label lblParam;
        protected global::System.Web.UI.WebControls.Label lblDelete;
    }
}
