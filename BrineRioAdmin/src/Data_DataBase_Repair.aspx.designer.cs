namespace BrineRio.Admin
{


    public partial class Data_DataBase_Repair
    {

        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected ManageHeader ManageHeader1;

        protected global::System.Web.UI.WebControls.Button btnRepair;

        protected global::System.Web.UI.WebControls.Label lblRepair;

        protected global::System.Web.UI.UserControl PageBottom1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
