namespace BrineRio.Admin
{
    public partial class Product_OutStock_Manage : System.Web.SessionState.IRequiresSessionState
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected ManageHeader ManageHeader1;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.Label lblUserName;
        protected System.Web.UI.WebControls.TextBox txtUserName;
        protected System.Web.UI.WebControls.Label lblDate;
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
        protected System.Web.UI.WebControls.Label lblLatestDate;
        protected System.Web.UI.WebControls.TextBox txtSLatestDate;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator3;
        protected System.Web.UI.WebControls.TextBox txtELatestDate;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator4;
        protected System.Web.UI.WebControls.Label lblIsDeal;
        protected System.Web.UI.WebControls.DropDownList ddlIsDeal;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.LinkButton btnEdit;
        protected System.Web.UI.WebControls.LinkButton btnDel;
        protected System.Web.UI.WebControls.LinkButton btnInStock;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
