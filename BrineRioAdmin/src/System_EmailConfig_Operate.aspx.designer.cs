namespace BrineRio.Admin
{
    public partial class System_EmailConfig_Operate
    {
        protected System.Web.UI.WebControls.Label lblAdd;
        protected System.Web.UI.WebControls.Label lblEdit;
        protected System.Web.UI.WebControls.Label lblSendType;
        protected System.Web.UI.WebControls.DropDownList ddlSendType;
        protected System.Web.UI.WebControls.Label lblCheckResult;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected System.Web.UI.WebControls.Label lblSmtp;
        protected System.Web.UI.WebControls.TextBox txtSmtp;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected BrineRio.Control.HelpCtrl HelpCtrl2;
        protected System.Web.UI.WebControls.Label lblPort;
        protected System.Web.UI.WebControls.TextBox txtPort;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
        protected BrineRio.Control.HelpCtrl HelpCtrl3;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator6;
        protected BrineRio.Control.HelpCtrl HelpCtrl4;
        protected System.Web.UI.WebControls.Label lblLoginId;
        protected System.Web.UI.WebControls.TextBox txtLoginId;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator3;
        protected BrineRio.Control.HelpCtrl HelpCtrl5;
        protected System.Web.UI.WebControls.Label lblLoginPass;
        protected System.Web.UI.WebControls.TextBox txtLoginPass;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator4;
        protected BrineRio.Control.HelpCtrl HelpCtrl6;
        protected System.Web.UI.WebControls.Label lblRevertEmail;
        protected System.Web.UI.WebControls.TextBox txtRevertEmail;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator5;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected BrineRio.Control.HelpCtrl HelpCtrl7;
        protected System.Web.UI.WebControls.Label lblCode;
        protected System.Web.UI.WebControls.RadioButtonList rblCode;
        protected System.Web.UI.WebControls.Label lblIsUsed;
        protected System.Web.UI.WebControls.CheckBox cbIsUsed;
        protected System.Web.UI.WebControls.Label lblEmail;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator3;
        protected System.Web.UI.WebControls.Button btnSendTest;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.WebControls.Button btnEdit;
        protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnBack;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.UserControl PageBottom1;
    }
}
