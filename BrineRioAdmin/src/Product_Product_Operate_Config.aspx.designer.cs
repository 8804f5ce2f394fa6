namespace BrineRio.Admin
{

    public partial class Product_Product_Operate_Config
    {
        protected ManageHeader ManageHeader1;
        protected global::System.Web.UI.WebControls.Button btnConfirm;
        protected global::System.Web.UI.WebControls.Label lblShowSuccess;
        protected global::System.Web.UI.WebControls.Repeater rptProductConfig;
        protected global::System.Web.UI.WebControls.Label lblHelpNotice;
        protected global::System.Web.UI.UserControl PageBottom1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
