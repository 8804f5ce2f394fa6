namespace BrineRio.Admin
{
    public partial class Order_Order_Print_Express
    {
        protected global::System.Web.UI.WebControls.Label lblAdd;
        protected global::System.Web.UI.WebControls.Label Label41;
        protected global::System.Web.UI.WebControls.Label Label42;
        protected global::System.Web.UI.WebControls.TextBox txtReceiveName;
        protected global::System.Web.UI.WebControls.Label Label45;
        protected global::System.Web.UI.WebControls.TextBox txtSendEmail;
        protected global::System.Web.UI.WebControls.Label Label55;
        protected global::System.Web.UI.WebControls.TextBox txtReceiveAddress;
        protected global::System.Web.UI.WebControls.Label Label58;
        protected global::System.Web.UI.WebControls.TextBox txtReceivePostCode;
        protected global::System.Web.UI.WebControls.Label Label44;
        protected global::System.Web.UI.WebControls.TextBox txtSendTel;
        protected global::System.Web.UI.WebControls.Label Label48;
        protected global::System.Web.UI.WebControls.TextBox txtBuilding;
        protected global::System.Web.UI.WebControls.Label Label46;
        protected global::System.Web.UI.WebControls.TextBox txtSendMobile;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label lbtSendMobile;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.Label lbtSendEmail;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::System.Web.UI.WebControls.Label lblDelivery;
        protected global::System.Web.UI.WebControls.Label Label13;
        protected global::System.Web.UI.WebControls.Label lblPayment;
        protected global::System.Web.UI.WebControls.Label Label10;
        protected global::System.Web.UI.WebControls.Label lblFee;
        protected global::System.Web.UI.WebControls.Label Label9;
        protected global::System.Web.UI.WebControls.Label lblPaymentPrice;
        protected global::System.Web.UI.WebControls.Label Label35;
        protected global::System.Web.UI.WebControls.TextBox txtRemark;
        protected global::System.Web.UI.WebControls.DropDownList ddlDlyList;
        protected global::System.Web.UI.WebControls.Label lblSendName;
        protected global::System.Web.UI.WebControls.Label lblZipCode;
        protected global::System.Web.UI.WebControls.Label lblMobile;
        protected global::System.Web.UI.WebControls.Label lblPhone;
        protected global::System.Web.UI.WebControls.Label lblAddress;
        protected global::System.Web.UI.WebControls.HiddenField hidID;
        protected global::System.Web.UI.WebControls.Literal PrintButton;
        protected global::System.Web.UI.UserControl PageBottom;
        protected global::System.Web.UI.UserControl Alert;
        protected global::System.Web.UI.WebControls.Panel OrderPanel;
        protected global::System.Web.UI.WebControls.Panel PrintPanel;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
