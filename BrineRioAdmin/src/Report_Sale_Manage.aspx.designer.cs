namespace BrineRio.Admin
{
    public partial class Report_Sale_Manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected ManageHeader PageHead;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.HiddenField PageIndex;
        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected global::System.Web.UI.UserControl Alert;
        protected global::System.Web.UI.UserControl PageBottom1;
        protected global::BrineRio.Control.ClientScriptBox ClientScriptBox;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
