namespace BrineRio.Admin
{
    public partial class Tool_DeptAdmin_Manage
    {
        protected ManageHeader PageHead;

        protected global::System.Web.UI.WebControls.Label lblAdminName;

        protected global::System.Web.UI.WebControls.TextBox txtTrueName;

        protected global::System.Web.UI.WebControls.Label lblDept;

        protected global::System.Web.UI.WebControls.DropDownList ddlDept;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::BrineRio.Control.BrineRioGridView GridViewShow;

        protected global::System.Web.UI.WebControls.Label lblOldDept;

        protected global::System.Web.UI.WebControls.DropDownList ddlOldDept;

        protected global::Sample.Web.UI.Compatibility.CustomValidator cvOldDept;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.CheckBoxList chkUserList;

        protected global::System.Web.UI.WebControls.Label Label3;

        protected global::System.Web.UI.WebControls.DropDownList ddlNewDept;

        protected global::Sample.Web.UI.Compatibility.CustomValidator cvNewDept;

        protected global::System.Web.UI.WebControls.Button btnAddSubmit;

        protected global::System.Web.UI.WebControls.Button btnReset;

        protected global::System.Web.UI.WebControls.Panel PanelShow;

        protected global::System.Web.UI.UserControl PageBottom;

        protected global::System.Web.UI.WebControls.HiddenField PageIndex;

        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;

        protected global::System.Web.UI.UserControl Alert;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
