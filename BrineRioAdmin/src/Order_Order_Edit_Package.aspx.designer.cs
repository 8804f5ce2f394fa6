namespace BrineRio.Admin
{
    public partial class Order_Order_Edit_Package
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Label lblAdd;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.Button btnPrevPage;
        protected global::System.Web.UI.WebControls.Button btnNextPage;
        protected global::System.Web.UI.UserControl PageBottom;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.HiddenField AlertInfo;
        protected global::System.Web.UI.UserControl Alert;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
