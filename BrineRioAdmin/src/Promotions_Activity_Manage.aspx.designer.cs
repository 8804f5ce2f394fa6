namespace BrineRio.Admin
{
    public partial class Promotions_Activity_Manage
    {
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.DropDownList ddlBonusCard;
        protected global::System.Web.UI.WebControls.DropDownList ddlBonusGift;
        protected global::System.Web.UI.WebControls.DropDownList ddlBonusScore;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsBindProduct;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsFinish;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.TextBox txtMaxEnd;
        protected global::System.Web.UI.WebControls.TextBox txtMaxStart;
        protected global::System.Web.UI.WebControls.TextBox txtMinEnd;
        protected global::System.Web.UI.WebControls.TextBox txtMinStart;
        protected global::System.Web.UI.WebControls.TextBox txtName;
    }
}
