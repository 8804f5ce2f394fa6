namespace BrineRio.Admin
{
    public partial class System_Union_Operate
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.Label lblKftApi;
        protected System.Web.UI.WebControls.Label lblPath;
        protected System.Web.UI.WebControls.TextBox txtPath;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Label lblStyle;
        protected System.Web.UI.WebControls.TextBox txtStyle;
        protected Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
