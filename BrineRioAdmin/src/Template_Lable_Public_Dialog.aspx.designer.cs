namespace BrineRio.Admin
{
    public partial class Template_Lable_Public_Dialog
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Repeater MallsTyleOptions;
        protected global::System.Web.UI.WebControls.Repeater MallsDataOptions;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
