namespace BrineRio.Admin
{
    public partial class Promotions_GroupBuy_ViewBuyLog
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlGroupID;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
    }
}
