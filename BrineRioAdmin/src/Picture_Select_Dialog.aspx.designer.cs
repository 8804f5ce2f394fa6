namespace BrineRio.Admin
{
    public partial class Picture_Select_Dialog
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlPageSelect;
        protected global::System.Web.UI.WebControls.DataList GridViewShow;
        protected global::System.Web.UI.WebControls.Label lbmaxpage;
        protected global::System.Web.UI.WebControls.Label lbpage;
        protected global::System.Web.UI.WebControls.LinkButton lbtnLast;
        protected global::System.Web.UI.WebControls.LinkButton lbtnNext;
        protected global::System.Web.UI.WebControls.DropDownList listCategory;
        protected global::System.Web.UI.WebControls.TextBox txtName;
    }
}
