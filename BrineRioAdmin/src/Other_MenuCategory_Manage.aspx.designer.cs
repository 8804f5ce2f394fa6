namespace BrineRio.Admin
{
    public partial class Other_MenuCategory_Manage
    {
        protected ManageHeader PageHead;
        protected global::System.Web.UI.WebControls.Label lblCategoryName;
        protected global::System.Web.UI.WebControls.TextBox txtCategoryName;
        protected global::System.Web.UI.WebControls.Label lblIsDel;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsDel;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Label lblSelectAll;
        protected global::System.Web.UI.WebControls.LinkButton btnAdd;
        protected global::System.Web.UI.WebControls.LinkButton btnEdit;
        protected global::System.Web.UI.WebControls.LinkButton btnDel;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.Label lbl01;
        protected global::System.Web.UI.WebControls.TextBox txtCodeAdd;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvCodeAdd;
        protected global::System.Web.UI.WebControls.Label lbl02;
        protected global::System.Web.UI.WebControls.TextBox txtNameAdd;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvNameAdd;
        protected global::System.Web.UI.WebControls.Label lbl03;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsDelAdd;
        protected global::System.Web.UI.WebControls.Label lbl04;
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
