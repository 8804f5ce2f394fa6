namespace BrineRio.NewMember
{
    public partial class User_ShippingAdvice_Operate_Dialog
    {
        protected global::System.Web.UI.WebControls.Label lblOrderNumber;
        protected global::System.Web.UI.WebControls.Label lblTrueName;
        protected global::System.Web.UI.WebControls.Label lblExpressCompany;
        protected global::System.Web.UI.WebControls.Label lblExpressNumber;
        protected global::System.Web.UI.WebControls.Label lblSendDate;
        protected global::System.Web.UI.WebControls.Label lblRemark;
    }
}
