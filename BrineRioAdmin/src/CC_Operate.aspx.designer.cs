namespace BrineRio.Admin
{
    public partial class System_CC_Operate
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cbIsUsed;
        protected global::System.Web.UI.WebControls.TextBox txt_CCvmsID;
    }
}
