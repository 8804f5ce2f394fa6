namespace BrineRio.Admin
{
    public partial class Order_Order_Edit_Cart
    {
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
    }
}
