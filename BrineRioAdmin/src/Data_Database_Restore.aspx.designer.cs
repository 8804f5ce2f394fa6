namespace BrineRio.Admin
{


    public partial class Data_Database_Restore
    {

        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected ManageHeader ManageHeader1;

        protected global::System.Web.UI.WebControls.LinkButton btnRestore;

        protected global::System.Web.UI.WebControls.LinkButton btnDel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl search;

        protected global::BrineRio.Control.BrineRioGridView GridViewShow;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ShowBakFileList;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden filename;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnBeginRestore;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ShowRestore;

        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;

        protected global::System.Web.UI.WebControls.HiddenField PageIndex;

        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;

        protected global::System.Web.UI.UserControl Alert;

        protected global::System.Web.UI.UserControl PageBottom1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
