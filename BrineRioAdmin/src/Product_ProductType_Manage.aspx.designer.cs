namespace BrineRio.Admin
{
    public partial class Product_ProductType_Manage
    {
        protected ManageHeader ManageHeader1;
        protected global::System.Web.UI.WebControls.LinkButton btnAdd;
        protected global::System.Web.UI.WebControls.LinkButton btnEdit;
        protected global::System.Web.UI.WebControls.LinkButton btnDel;
        protected global::System.Web.UI.WebControls.LinkButton btnUp;
        protected global::System.Web.UI.WebControls.LinkButton btnDown;
        protected global::System.Web.UI.WebControls.LinkButton btnToProductTypeList;
        protected global::System.Web.UI.WebControls.LinkButton btnFittingCategory;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.HiddenField PageIndex;
        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected global::System.Web.UI.UserControl Alert;
        protected global::System.Web.UI.UserControl PageBottom1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
