namespace BrineRio.Admin
{
    public partial class Tool_ChangePassword_Manage
    {
        protected global::Sample.Web.UI.Compatibility.CustomValidator cvPass01;
        protected global::Sample.Web.UI.Compatibility.CustomValidator cvPass02;
        protected global::Sample.Web.UI.Compatibility.CustomValidator cvPassEquls;
        protected global::System.Web.UI.WebControls.Panel PanelShow;
        protected global::System.Web.UI.WebControls.TextBox txtOldPass;
        protected global::System.Web.UI.WebControls.TextBox txtPass01;
        protected global::System.Web.UI.WebControls.TextBox txtPass02;
    }
}
