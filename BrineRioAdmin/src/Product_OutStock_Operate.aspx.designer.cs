namespace BrineRio.Admin
{
	public partial class Product_OutStock_Operate
	{
		protected System.Web.UI.WebControls.Label lblProductName;
		protected System.Web.UI.WebControls.Label lblCount;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.Label lblTrueName;
		protected System.Web.UI.WebControls.Label lblTelephone;
		protected System.Web.UI.WebControls.Label lblEmail;
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.Label lblLatestDate;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.Label lblDeal;
		protected System.Web.UI.WebControls.CheckBox cbIsDeal;
		protected System.Web.UI.WebControls.TextBox txtDealRemark;
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
	}
}
