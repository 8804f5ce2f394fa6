namespace BrineRio.Admin
{
	public partial class Advertisement_Ads_Operate
	{
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.WebControls.Label lblTitleAdd;
		protected System.Web.UI.WebControls.Label lblTitleEdit;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txtCategoryID;
		protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
		protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.Label lblWidth;
		protected System.Web.UI.WebControls.TextBox txtWidth;
		protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator6;
		protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.Label lblHeight;
		protected System.Web.UI.WebControls.TextBox txtHeight;
		protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator4;
		protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator4;
		protected System.Web.UI.WebControls.Label lblMark;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
		protected BrineRio.Control.HelpCtrl HelpCtrl1;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator9;
		protected Sample.Web.UI.Compatibility.RegularExpressionValidator revEndDate;
		protected BrineRio.Control.HelpCtrl HelpCtrl2;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator10;
		protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator5;
		protected BrineRio.Control.HelpCtrl HelpCtrl3;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.CheckBox cbIsAct;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox txtMark;
		protected System.Web.UI.WebControls.Label Label4;
		protected BrineRio.Control.HelpCtrl HelpCtrl4;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlAdsType;
		protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnEdit;
		protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
		protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
		protected System.Web.UI.HtmlControls.HtmlTable OperateTable;
		protected System.Web.UI.UserControl PageBottom1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
	}
}
