namespace BrineRio.Admin
{
    public partial class User_ShopCard_Manage
    {
        protected global::System.Web.UI.WebControls.LinkButton btnAdd;
        protected global::System.Web.UI.WebControls.LinkButton btnDel;
        protected global::System.Web.UI.WebControls.LinkButton btnDistribute;
        protected global::System.Web.UI.WebControls.LinkButton btnLock;
        protected global::System.Web.UI.WebControls.LinkButton btnUnLock;
        protected global::System.Web.UI.WebControls.Button btnViewLog;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.DropDownList ddlDistributeStatus;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsLock;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.Label lblUserName;
        protected global::System.Web.UI.WebControls.Label lblUserNameTitle;
        protected global::System.Web.UI.WebControls.TextBox txtAdminName;
        protected global::System.Web.UI.WebControls.TextBox txtDispenseOrder;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.WebControls.TextBox txtNumber;
        protected global::System.Web.UI.WebControls.TextBox txtStart;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
    }
}
