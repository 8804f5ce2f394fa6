namespace BrineRio.Admin
{
    public partial class Template_Page_Operate
    {
        protected global::System.Web.UI.WebControls.LinkButton btnAdd;
        protected global::System.Web.UI.WebControls.LinkButton btnEdit;
        protected global::System.Web.UI.WebControls.DropDownList ddlPage;
        protected global::BrineRio.Control.FCKeditor fckcontent;
        protected global::System.Web.UI.Control PageType;
        protected global::System.Web.UI.Control SelectPage;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow SelfPage;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
    }
}
