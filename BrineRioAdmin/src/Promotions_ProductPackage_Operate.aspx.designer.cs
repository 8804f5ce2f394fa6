namespace BrineRio.Admin
{
    public partial class Promotions_ProductPackage_Operate
    {
        protected global::System.Web.UI.WebControls.LinkButton btnAdd;
        protected global::System.Web.UI.WebControls.LinkButton btnEdit;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::BrineRio.Control.ImageBox imgSrcDetail;
        protected global::BrineRio.Control.ImageBox imgSrcList;
        protected global::System.Web.UI.WebControls.HiddenField IsEdit;
        protected global::System.Web.UI.WebControls.Label lblAdd;
        protected global::System.Web.UI.WebControls.Label lblEdit;
        protected global::System.Web.UI.WebControls.HyperLink lkReturn;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::BrineRio.Control.NumberBox txtFreePrice;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::BrineRio.Control.NumberBox txtPrice;
    }
}
