namespace BrineRio.NewMember
{
    public partial class User_UserOrder_Operate
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnChangePayMent;
        protected global::System.Web.UI.WebControls.Button btnViewShippingAdvice;
        protected global::System.Web.UI.WebControls.DropDownList ddlType;
        protected global::System.Web.UI.WebControls.Label lblBuilding;
        protected global::System.Web.UI.WebControls.Label lblCouponTradePrice;
        protected global::System.Web.UI.WebControls.Label lblDate;
        protected global::System.Web.UI.WebControls.Label lblDelivery;
        protected global::System.Web.UI.WebControls.Label lblFee;
        protected global::System.Web.UI.WebControls.Label lblInvoiceHead;
        protected global::System.Web.UI.WebControls.Label lblIsInvoice;
        protected global::System.Web.UI.WebControls.Label lblNumber;
        protected global::System.Web.UI.WebControls.Label lblPayment;
        protected global::System.Web.UI.WebControls.Label lblPrice;
        protected global::System.Web.UI.WebControls.Label lblPrice1;
        protected global::System.Web.UI.WebControls.Label lblProductPackagePrice2;
        protected global::System.Web.UI.WebControls.Label lblProductPrice;
        protected global::System.Web.UI.WebControls.Label lblReceiveAddress;
        protected global::System.Web.UI.WebControls.Label lblReceiveMobile;
        protected global::System.Web.UI.WebControls.Label lblReceiveName;
        protected global::System.Web.UI.WebControls.Label lblReceivePostCode;
        protected global::System.Web.UI.WebControls.Label lblReceiveSex;
        protected global::System.Web.UI.WebControls.Label lblReceiveTel;
        protected global::System.Web.UI.WebControls.Label lblScore;
        protected global::System.Web.UI.WebControls.Label lblStatusID;
        protected global::System.Web.UI.WebControls.Label lblUserEmail;
        protected global::System.Web.UI.WebControls.Label lblUserName;
        protected global::System.Web.UI.WebControls.Label lblUserRemarkInfo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Pay;
        protected global::System.Web.UI.WebControls.Repeater rpProductList;
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
    }
}
