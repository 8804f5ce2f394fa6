namespace BrineRio.Admin
{
    public partial class Report_Payment_Count
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected ManageHeader PageHead;
        protected System.Web.UI.WebControls.Button btnOutput;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.UserControl PageBottom1;
        protected BrineRio.Control.ClientScriptBox ClientScriptBox;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
