namespace BrineRio.Admin
{
    public partial class Promotions_Coupon_Operate
    {
        protected global::System.Web.UI.WebControls.HyperLink lblReturn;
        protected global::System.Web.UI.WebControls.ListBox lstUserGroup;
        protected global::System.Web.UI.WebControls.RadioButtonList rblActvice;
        protected global::BrineRio.Control.SelectListBox slbProductID;
        protected global::BrineRio.Control.NumberBox txtCount;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::BrineRio.Control.NumberBox txtMinusPrice;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::BrineRio.Control.NumberBox txtNeedPrice;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
    }
}
