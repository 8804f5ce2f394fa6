namespace BrineRio.NewMember
{
    public partial class User_Message_Manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMsgAll;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMsg0;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMsg1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMsg2;
        protected global::System.Web.UI.WebControls.Button BtnDelete2;
        protected global::System.Web.UI.WebControls.Button btnSend;
        protected global::System.Web.UI.WebControls.Repeater rpUserMessage;
        protected global::System.Web.UI.WebControls.Button BtnDelete;
        protected PageList PageList1;
        protected global::System.Web.UI.WebControls.Label lblParam;
        protected global::System.Web.UI.WebControls.Label lblDelete;
    }
}
