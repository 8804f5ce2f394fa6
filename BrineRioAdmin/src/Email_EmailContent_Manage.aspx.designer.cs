namespace BrineRio.Admin
{
	public partial class Email_EmailContent_Manage
	{
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected ManageHeader ManageHeader1;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.Label lblCategoryId;
		protected System.Web.UI.WebControls.DropDownList ddlCategoryId;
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
