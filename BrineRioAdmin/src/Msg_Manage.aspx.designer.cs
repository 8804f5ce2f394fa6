namespace BrineRio.Admin
{
    public partial class Others_Msg_Manage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected ManageHeader ManageHeader1;
        protected System.Web.UI.WebControls.Label lblSendName;
        protected System.Web.UI.WebControls.TextBox txtSendName;
        protected System.Web.UI.WebControls.Label lblMsgTo;
        protected System.Web.UI.WebControls.TextBox txtMsgTo;
        protected System.Web.UI.WebControls.Label lblDate;
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.LinkButton btnAdd;
        protected System.Web.UI.WebControls.LinkButton btnEdit;
        protected System.Web.UI.WebControls.LinkButton btnDel;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
