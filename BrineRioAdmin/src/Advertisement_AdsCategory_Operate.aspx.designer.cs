namespace BrineRio.Admin
{
	public partial class Advertisement_AdsCategory_Operate
	{
		protected System.Web.UI.WebControls.Label lblTitleAdd;
		protected System.Web.UI.WebControls.Label lblTitleEdit;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Label lblHeadID;
		protected System.Web.UI.WebControls.TextBox txtHeadID;
		protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
		protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.Label lblDescription;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnEdit;
		protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
		protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
		protected System.Web.UI.UserControl PageBottom1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
	}
}
