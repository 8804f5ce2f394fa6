namespace BrineRio.Admin
{
    public partial class Promotions_Coupon_View
    {
        protected global::System.Web.UI.WebControls.Label lblIsActived;
        protected global::System.Web.UI.WebControls.Label lblIsDistribution;
        protected global::System.Web.UI.WebControls.Label lblNumber;
        protected global::System.Web.UI.WebControls.HyperLink lblReturn;
        protected global::System.Web.UI.WebControls.Label lblUserName;
        protected global::System.Web.UI.WebControls.ListBox lstProduct;
        protected global::System.Web.UI.WebControls.Label lstUserGroup;
        protected global::System.Web.UI.WebControls.TextBox txtCount;
        protected global::System.Web.UI.WebControls.Label txtDateFormTo;
        protected global::System.Web.UI.WebControls.Label txtMinusPrice;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.Label txtNeedPrice;
    }
}
