namespace BrineRio.Admin
{
    public partial class Product_Browser_List : System.Web.SessionState.IRequiresSessionState
    {
        protected ManageHeader ManageHeader1;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtNumber;
        protected System.Web.UI.WebControls.DropDownList ddlCategoryId;
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
        protected System.Web.UI.WebControls.Button btnSearch;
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
