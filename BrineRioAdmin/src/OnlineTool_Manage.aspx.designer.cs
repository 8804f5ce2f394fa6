namespace BrineRio.Admin
{
    public partial class Other_OnlineTool_Manage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected ManageHeader ManageHeader1;
        protected System.Web.UI.WebControls.LinkButton btnAdd;
        protected System.Web.UI.WebControls.LinkButton btnEdit;
        protected System.Web.UI.WebControls.LinkButton btnDel;
        protected System.Web.UI.WebControls.LinkButton btnUp;
        protected System.Web.UI.WebControls.LinkButton btnDown;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
