namespace BrineRio.Admin
{
    public partial class Template_Lable_Article_Link_Dialog
    {
        protected global::System.Web.UI.WebControls.Repeater MallsArticleOptions;
        protected global::System.Web.UI.WebControls.Repeater MallsTyleOptions;
    }
}
