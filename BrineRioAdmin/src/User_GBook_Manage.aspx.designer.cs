namespace BrineRio.Admin
{

    public partial class User_GBook_Manage
    {

        protected ManageHeader PageHead;

        protected System.Web.UI.WebControls.Label Label5;

        protected System.Web.UI.WebControls.TextBox txtTitle;

        protected System.Web.UI.WebControls.Label lblAdminName;

        protected System.Web.UI.WebControls.DropDownList ddlMenuID;

        protected System.Web.UI.WebControls.Label Label2;

        protected System.Web.UI.WebControls.TextBox txtUserName;

        protected System.Web.UI.WebControls.Label Label1;

        protected System.Web.UI.WebControls.DropDownList ddlIsRemark;

        protected System.Web.UI.WebControls.Label Label3;

        protected System.Web.UI.WebControls.DropDownList ddlIsPass;

        protected System.Web.UI.WebControls.Label Label7;

        protected System.Web.UI.WebControls.TextBox txtStart;

        protected System.Web.UI.WebControls.TextBox txtEnd;

        protected System.Web.UI.WebControls.Button btnSearch;

        protected System.Web.UI.WebControls.LinkButton btnEdit;

        protected System.Web.UI.WebControls.LinkButton btnSetPass;

        protected System.Web.UI.WebControls.LinkButton btnSetUnPass;

        protected System.Web.UI.WebControls.LinkButton btnDelStatus;

        protected BrineRio.Control.BrineRioGridView GridViewShow;

        protected System.Web.UI.WebControls.HiddenField CheckedIDS;

        protected System.Web.UI.WebControls.HiddenField PageIndex;

        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;

        protected System.Web.UI.UserControl Alert;

        protected System.Web.UI.UserControl PageBottom;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
