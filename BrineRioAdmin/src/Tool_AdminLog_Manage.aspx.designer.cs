namespace BrineRio.Admin
{
    public partial class Tool_AdminLog_Manage
    {
        protected ManageHeader ManageHeader1;

        protected global::System.Web.UI.WebControls.Label lblAdmin;

        protected global::System.Web.UI.WebControls.TextBox txtAdminName;

        protected global::System.Web.UI.WebControls.Label lblIp;

        protected global::System.Web.UI.WebControls.TextBox txtIp;

        protected global::System.Web.UI.WebControls.Label lblType;

        protected global::System.Web.UI.WebControls.TextBox txtStartDate;

        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;

        protected global::System.Web.UI.WebControls.TextBox txtEndDate;

        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.CheckBox cbDelByTime_disable;

        protected global::System.Web.UI.WebControls.TextBox txtDelStartDate;

        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator3;

        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.Label lblLine;

        protected global::System.Web.UI.WebControls.TextBox txtDelEndDate;

        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator4;

        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.Panel PanelDate;

        protected global::System.Web.UI.WebControls.LinkButton btnDel;

        protected global::BrineRio.Control.BrineRioGridView GridViewShow;

        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;

        protected global::System.Web.UI.WebControls.HiddenField PageIndex;

        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;

        protected global::System.Web.UI.UserControl Alert;

        protected global::System.Web.UI.UserControl PageBottom1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
