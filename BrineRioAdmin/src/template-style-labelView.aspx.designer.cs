public partial class weblogin_Template_LabelView_Dialog
{
    protected global::System.Web.UI.WebControls.Label lbContent;
}
