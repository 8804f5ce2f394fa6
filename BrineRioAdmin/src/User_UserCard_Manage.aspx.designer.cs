namespace BrineRio.Admin
{
    public partial class User_UserCard_Manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected ManageHeader PageHead;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.TextBox txtNumber;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.TextBox txtAdminName;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox txtDispenseOrder;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList ddlDistributeStatus;
        protected global::System.Web.UI.WebControls.Label lblAdminName;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsLock;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.TextBox txtStart;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.LinkButton btnAdd;
        protected global::System.Web.UI.WebControls.LinkButton btnDel;
        protected global::System.Web.UI.WebControls.LinkButton btnLock;
        protected global::System.Web.UI.WebControls.LinkButton btnUnLock;
        protected global::System.Web.UI.WebControls.LinkButton btnViewLog;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        protected global::System.Web.UI.WebControls.Label lblUserNameTitle;
        protected global::System.Web.UI.WebControls.Label lblUserName;
        protected global::System.Web.UI.WebControls.LinkButton btnDistribute;
        protected global::System.Web.UI.WebControls.Label lblChangeDateType;
        protected global::System.Web.UI.WebControls.DropDownList ddlChangeDateType;
        protected global::System.Web.UI.WebControls.Button btnSetUserCardDate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnlSetUserCardDate;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.UserControl PageBottom;
        protected global::System.Web.UI.WebControls.HiddenField RequestID;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.HiddenField PageIndex;
        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected global::System.Web.UI.UserControl Alert;
    }
}
