namespace BrineRio.Admin
{
    public partial class Tool_AdminRole_Manage
    {
        protected ManageHeader PageHead;
        protected System.Web.UI.WebControls.Label lblAdminName;
        protected System.Web.UI.WebControls.TextBox txtTrueName;
        protected System.Web.UI.WebControls.Label lblDept;
        protected System.Web.UI.WebControls.DropDownList ddlRole;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected System.Web.UI.WebControls.Label lblOldDept;
        protected System.Web.UI.WebControls.DropDownList ddlDept;
        protected Sample.Web.UI.Compatibility.CustomValidator cvDept;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.DropDownList ddlTrueName;
        protected Sample.Web.UI.Compatibility.CustomValidator cvTrueName;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.CheckBoxList chkRoleList;
        protected System.Web.UI.WebControls.Button btnAddSubmit;
        protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected System.Web.UI.WebControls.Panel PanelShow;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
