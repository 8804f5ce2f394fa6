namespace BrineRio.Admin
{
    public partial class Promotions_Coupon_Manage
    {
        protected ManageHeader PageHead;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.TextBox txtNumber;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.TextBox txtMinStart;
        protected global::System.Web.UI.WebControls.TextBox txtMaxStart;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsDistribution;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsUsed;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsActive;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox txtMinEnd;
        protected global::System.Web.UI.WebControls.TextBox txtMaxEnd;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Label lblSelectAll;
        protected global::System.Web.UI.WebControls.LinkButton btnAdd;
        protected global::System.Web.UI.WebControls.LinkButton btnDel;
        protected global::System.Web.UI.WebControls.LinkButton btnViewDetail;
        protected global::System.Web.UI.WebControls.LinkButton btnActive;
        protected global::System.Web.UI.WebControls.LinkButton btnUnActive;
        protected global::System.Web.UI.WebControls.Label lblUserNameTitle;
        protected global::System.Web.UI.WebControls.Label lblUserName;
        protected global::System.Web.UI.WebControls.LinkButton btnDistribute;
        protected global::BrineRio.Control.NewBrineRioGridView GridViewShow;
        protected global::System.Web.UI.UserControl PageBottom1;
        protected global::System.Web.UI.WebControls.HiddenField RequestID;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.HiddenField PageIndex;
        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected global::System.Web.UI.UserControl Alert;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
