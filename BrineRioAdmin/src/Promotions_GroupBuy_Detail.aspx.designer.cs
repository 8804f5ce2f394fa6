namespace BrineRio.Admin
{
    public partial class Promotions_GroupBuy_Detail
    {
        protected global::System.Web.UI.WebControls.LinkButton btnDel;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.DropDownList ddlGroupID;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
    }
}
