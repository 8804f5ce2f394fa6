namespace BrineRio.Admin
{
    public partial class Template_Lable_Group_Link_Dialog
    {
        protected global::System.Web.UI.WebControls.Repeater MallsDataOptions;
        protected global::System.Web.UI.WebControls.Repeater MallsTyleOptions;
    }
}
