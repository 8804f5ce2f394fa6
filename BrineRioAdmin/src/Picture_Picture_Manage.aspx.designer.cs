namespace BrineRio.Admin
{
	public partial class Picture_Picture_Manage
	{
		protected ManageHeader ManageHeader1;
		protected System.Web.UI.WebControls.DropDownList ddlCategory;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.LinkButton btnDel;
		protected BrineRio.Control.BrineRioGridView GridViewShow;
		protected System.Web.UI.WebControls.HiddenField CheckedIDS;
		protected System.Web.UI.WebControls.HiddenField PageIndex;
		protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
	}
}
