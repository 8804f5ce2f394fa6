namespace BrineRio.Admin
{
    public partial class User_Freeze_Operate
    {
        protected System.Web.UI.WebControls.Label lblPageTitle;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label lblPrice;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label lblFrozenDeposit;
        protected BrineRio.Control.HelpCtrl HelpCtrl2;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.DropDownList ddlFrozenDeposit;
        protected BrineRio.Control.NumberBox txtFrozenDeposit;
        protected System.Web.UI.WebControls.Button btnFrozenDeposit;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label txtScore;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label lblFrozenScore;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.DropDownList ddlFrozenScore;
        protected BrineRio.Control.NumberBox txtFrozenScore;
        protected System.Web.UI.WebControls.Button btnFrozenScore;
        protected BrineRio.Control.HelpCtrl HelpCtrl3;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.TextBox txtCausation;
        protected System.Web.UI.WebControls.Label Label8;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected System.Web.UI.WebControls.Panel PanelShow;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
