namespace BrineRio.Admin
{
	public partial class Email_EmailVariableField_Manage
	{
		protected ManageHeader PageHead;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.DropDownList ddlTableName;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.LinkButton btnAdd;
		protected System.Web.UI.WebControls.LinkButton btnEdit;
		protected System.Web.UI.WebControls.LinkButton btnDel;
		protected BrineRio.Control.BrineRioGridView GridViewShow;
		protected System.Web.UI.WebControls.Label lblNameAdd;
		protected System.Web.UI.WebControls.DropDownList ddlTableIDAdd;
		protected System.Web.UI.WebControls.Button btnTableAdd;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtNameAdd;
		protected Sample.Web.UI.Compatibility.RequiredFieldValidator rfvName;
		protected System.Web.UI.WebControls.Label lblTrueName;
		protected System.Web.UI.WebControls.TextBox txtDescriptionAdd;
		protected System.Web.UI.WebControls.Label lblTel;
		protected BrineRio.Control.NumberBox txtOrderIDAdd;
		protected System.Web.UI.WebControls.Label lblIsLockAdd;
		protected System.Web.UI.WebControls.DropDownList ddlCanDelAdd;
		protected System.Web.UI.WebControls.Button btnAddSubmit;
		protected System.Web.UI.WebControls.Button btnEditSubmit;
		protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
		protected System.Web.UI.WebControls.Panel PanelShow;
		protected System.Web.UI.UserControl PageBottom1;
		protected System.Web.UI.WebControls.HiddenField CheckedIDS;
		protected System.Web.UI.WebControls.HiddenField PageIndex;
		protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
		protected System.Web.UI.UserControl Alert;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
	}
}
