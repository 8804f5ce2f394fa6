namespace BrineRio.Admin
{
    public partial class Order_Order_Add_Finish
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.WebControls.Label lblAdd;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.Label lblPrice;

        protected global::System.Web.UI.WebControls.Label Label8;

        protected global::BrineRio.Control.NumberBox txtInvoicePrice;

        protected global::System.Web.UI.WebControls.Label Label4;

        protected global::BrineRio.Control.NumberBox txtFee;

        protected global::System.Web.UI.WebControls.Label Label5;

        protected global::BrineRio.Control.NumberBox txtSafePrice;

        protected global::System.Web.UI.WebControls.Label Label11;

        protected global::BrineRio.Control.NumberBox txtPaymentPrice;

        protected global::System.Web.UI.WebControls.Label Label6;

        protected global::BrineRio.Control.NumberBox txtPackagePrice;

        protected global::System.Web.UI.WebControls.Label Label7;

        protected global::BrineRio.Control.NumberBox txtGettingCardPrice;

        protected global::System.Web.UI.WebControls.Label Label13;

        protected global::System.Web.UI.WebControls.Label lblTotlePrice;

        protected global::System.Web.UI.WebControls.Label Label3;

        protected global::System.Web.UI.WebControls.CheckBox chkIsInvoice;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.Button btnPrevPage;

        protected global::System.Web.UI.WebControls.Button btnNextPage;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl content1;

        protected global::System.Web.UI.UserControl PageBottom;

        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;

        protected global::System.Web.UI.WebControls.HiddenField PageIndex;

        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;

        protected global::System.Web.UI.UserControl Alert;

        protected global::BrineRio.Control.ActiveControl ActiveControl;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
