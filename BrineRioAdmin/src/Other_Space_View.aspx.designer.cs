namespace BrineRio.Admin
{
    public partial class Other_Space_View
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Label lblAdd;
        protected global::System.Web.UI.WebControls.Repeater rptSpaceSize;
        protected global::System.Web.UI.UserControl PageBottom1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
