namespace BrineRio.Admin
{

    public partial class Product_FittingType_Operate
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Label lblAdd;
        protected global::System.Web.UI.WebControls.Label lblEdit;
        protected global::System.Web.UI.WebControls.Label lblStartDate;
        protected global::System.Web.UI.WebControls.DropDownList ddlFittingTypeId;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow hidden;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl2;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl1;
        protected global::System.Web.UI.WebControls.Label lblIsSingle;
        protected global::System.Web.UI.WebControls.RadioButtonList rblIsSingle;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.WebControls.Button btnEdit;
        protected global::System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.UserControl PageBottom1;
    }
}
