namespace BrineRio.Admin
{
    public partial class Promotions_IndianaJones_Operate
    {
        protected global::System.Web.UI.WebControls.Label lblAdd;
        protected global::System.Web.UI.WebControls.Label lblEdit;
        protected global::System.Web.UI.WebControls.Label lblReturn;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator revName;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::BrineRio.Control.ImageBox imgSrcDetail;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::BrineRio.Control.ImageBox imgSrcList;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl5;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.DropDownList ddlProduct;
        protected global::System.Web.UI.WebControls.TextBox txtProductName;
        protected global::System.Web.UI.WebControls.Button btnProduct;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl6;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator revStartDate;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl7;
        protected global::System.Web.UI.WebControls.Label Label10;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator revEndDate;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl3;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::BrineRio.Control.NumberBox txtMinPrice;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl4;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::BrineRio.Control.NumberBox txtMaxPrice;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl1;
        protected global::System.Web.UI.WebControls.Label Label9;
        protected global::BrineRio.Control.NumberBox txtFinalMaxPrice;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl2;
        protected global::System.Web.UI.WebControls.Label Label11;
        protected global::BrineRio.Control.NumberBox txtScore;
        protected global::System.Web.UI.WebControls.Label Label12;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator revDescription;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.WebControls.Button btnEdit;
        protected global::System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected global::System.Web.UI.WebControls.Button btnReturn;
        protected global::System.Web.UI.HtmlControls.HtmlTable OperateTable;
        protected global::System.Web.UI.WebControls.Panel PanelShow;
        protected global::System.Web.UI.UserControl PageBottom1;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.HiddenField IsEdit;
        protected global::System.Web.UI.WebControls.HiddenField PageIndex;
        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected global::System.Web.UI.UserControl Alert;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
