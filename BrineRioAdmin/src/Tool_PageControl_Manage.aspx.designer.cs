namespace BrineRio.Admin
{
    public partial class Tool_PageControl_Manage
    {
        protected ManageHeader PageHead;

        protected global::System.Web.UI.WebControls.Label lblPageName;

        protected global::System.Web.UI.WebControls.DropDownList ddlPageName;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.LinkButton btnAdd;

        protected global::System.Web.UI.WebControls.LinkButton btnEdit;

        protected global::System.Web.UI.WebControls.LinkButton btnDelStatus;

        protected global::System.Web.UI.WebControls.LinkButton btnDel;

        protected global::BrineRio.Control.BrineRioGridView GridViewShow;

        protected global::System.Web.UI.WebControls.Label lblPageNameAdd;

        protected global::System.Web.UI.WebControls.DropDownList ddlPageNameAdd;

        protected global::Sample.Web.UI.Compatibility.CustomValidator cvSex;

        protected global::System.Web.UI.WebControls.Label lblFileName;

        protected global::System.Web.UI.WebControls.Label lblTypeAdd;

        protected global::System.Web.UI.WebControls.DropDownList ddlTypeAdd;

        protected global::Sample.Web.UI.Compatibility.CustomValidator cvTypeAdd;

        protected global::System.Web.UI.WebControls.Label lblNameAdd;

        protected global::System.Web.UI.WebControls.TextBox txtNameAdd;

        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator7;

        protected global::System.Web.UI.WebControls.Label lblControlIDAdd;

        protected global::System.Web.UI.WebControls.TextBox txtControlIDAdd;

        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.Label lblDescAdd;

        protected global::System.Web.UI.WebControls.TextBox txtDescAdd;

        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator revDescAdd;

        protected global::System.Web.UI.WebControls.Button btnAddSubmit;

        protected global::System.Web.UI.WebControls.Button btnEditSubmit;

        protected global::System.Web.UI.HtmlControls.HtmlInputReset iptReset;

        protected global::System.Web.UI.WebControls.Panel PanelShow;

        protected global::System.Web.UI.UserControl PageBottom;

        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;

        protected global::System.Web.UI.WebControls.HiddenField PageIndex;

        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;

        protected global::System.Web.UI.UserControl Alert;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
