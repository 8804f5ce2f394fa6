namespace BrineRio.Admin
{
    public partial class Template_Lable_Snatch_Dialog
    {
        protected global::System.Web.UI.WebControls.Repeater MallsTyleOptions;
    }
}
