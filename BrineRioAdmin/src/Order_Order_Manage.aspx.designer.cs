namespace BrineRio.Admin
{
    public partial class Order_Order_Manage
    {
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.DropDownList ddlDelivery;
        protected global::System.Web.UI.WebControls.DropDownList ddlPayment;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatusID;
        protected global::BrineRio.Control.NewBrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.WebControls.TextBox txtNumber;
        protected global::System.Web.UI.WebControls.TextBox txtPriceMax;
        protected global::System.Web.UI.WebControls.TextBox txtPriceMin;
        protected global::System.Web.UI.WebControls.TextBox txtReceiveAddress;
        protected global::System.Web.UI.WebControls.TextBox txtReceiveName;
        protected global::System.Web.UI.WebControls.TextBox txtReceivePostCode;
        protected global::System.Web.UI.WebControls.TextBox txtReceiveTel;
        protected global::System.Web.UI.WebControls.TextBox txtSendEmail;
        protected global::System.Web.UI.WebControls.TextBox txtSendMobile;
        protected global::System.Web.UI.WebControls.TextBox txtSendName;
        protected global::System.Web.UI.WebControls.TextBox txtStart;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
    }
}
