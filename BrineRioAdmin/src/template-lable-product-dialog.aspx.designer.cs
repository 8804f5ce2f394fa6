namespace BrineRio.Admin
{
    public partial class Template_Lable_Brand_Dialog_New
    {
        protected global::System.Web.UI.WebControls.Repeater MallsTyleOptions;
    }
}
