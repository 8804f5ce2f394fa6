namespace BrineRio.Admin
{
    public partial class Report_Sale_Count
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Label lblAdd;
        protected global::System.Web.UI.WebControls.Label lblReport;
        protected global::System.Web.UI.WebControls.Label lblUserID;
        protected global::System.Web.UI.WebControls.TextBox txtUserID;
        protected global::System.Web.UI.WebControls.Label lblUserSex;
        protected global::System.Web.UI.WebControls.DropDownList ddlUserSex;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow Tr1;
        protected global::System.Web.UI.WebControls.Label lblUserGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlUserGroup;
        protected global::System.Web.UI.WebControls.Label lblCity;
        protected global::System.Web.UI.WebControls.DropDownList ddlCity;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow Tr2;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
        protected global::System.Web.UI.WebControls.Button btnConfirm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl search;
        protected global::System.Web.UI.WebControls.Label lblUserGroupIDInfo;
        protected global::System.Web.UI.WebControls.Label lblUserGroupID;
        protected global::System.Web.UI.WebControls.Label lblUserCityInfo;
        protected global::System.Web.UI.WebControls.Label lblUserCity;
        protected global::System.Web.UI.WebControls.Label lblUserSexInfo;
        protected global::System.Web.UI.WebControls.Label lblSex;
        protected global::System.Web.UI.WebControls.LinkButton btnExPort;
        protected global::System.Web.UI.WebControls.LinkButton btnReCount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl middle1;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Result;
        protected global::System.Web.UI.WebControls.Button btnExportTrue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl middle2;
        protected global::BrineRio.Control.BrineRioGridView BrineRioGridView1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl middle;
        protected global::System.Web.UI.WebControls.Label lblTotalPriceInfo;
        protected global::System.Web.UI.WebControls.Label lblTotalPrice;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl bottom;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.HiddenField PageIndex;
        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected global::System.Web.UI.UserControl Alert;
        protected global::System.Web.UI.WebControls.HiddenField hfTableContent;
        protected global::System.Web.UI.UserControl PageBottom1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
