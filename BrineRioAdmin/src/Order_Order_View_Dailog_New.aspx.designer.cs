namespace BrineRio.Admin
{
    public partial class Order_Order_View_Dailog_New
    {
        protected global::System.Web.UI.WebControls.Label lblNumber;
        protected global::System.Web.UI.WebControls.Label lblOldPrice;
        protected global::BrineRio.Control.NumberBox txtNewPrice;
        protected global::System.Web.UI.WebControls.TextBox txtRemark;
    }
}
