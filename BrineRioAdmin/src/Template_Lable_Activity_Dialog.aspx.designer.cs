namespace BrineRio.Admin
{
    public partial class Template_Lable_Activity_Dialog
    {
        protected global::System.Web.UI.WebControls.Repeater MallsTyleOptions;

        protected global::System.Web.UI.WebControls.Repeater Repeater1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
