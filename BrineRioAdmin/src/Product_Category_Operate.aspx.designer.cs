namespace BrineRio.Admin
{
    public partial class Product_Category_Operate
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Label lblAdd;
        protected global::System.Web.UI.WebControls.Label lblEdit;
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl7;
        protected global::System.Web.UI.WebControls.Label lblHeadCategory;
        protected global::System.Web.UI.WebControls.TextBox txtHeadID;
        protected global::System.Web.UI.WebControls.HiddenField hftxtHeadID;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Label lblSrcDetail;
        protected global::System.Web.UI.WebControls.TextBox txtSrcDetail;
        protected global::System.Web.UI.WebControls.Label lblSrcList;
        protected global::System.Web.UI.WebControls.TextBox txtSrcList;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl1;
        protected global::System.Web.UI.WebControls.Label lblSearchKey;
        protected global::System.Web.UI.WebControls.TextBox txtKeywords;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator3;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl2;
        protected global::System.Web.UI.WebControls.Label lblDescription;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator4;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl3;
        protected global::System.Web.UI.WebControls.Label lblOrderId;
        protected global::System.Web.UI.WebControls.TextBox txtOrderId;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator3;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl4;
        protected global::System.Web.UI.WebControls.Label lblProductType;
        protected global::System.Web.UI.WebControls.DropDownList ddlProductType;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl5;
        protected global::System.Web.UI.WebControls.Label lblIsShow;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cbIsShow;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow nonUseful;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl6;
        protected global::System.Web.UI.WebControls.Label lblRelatedBrand;
        protected global::System.Web.UI.WebControls.Label lblNonSelectBrand;
        protected global::System.Web.UI.WebControls.ListBox lbNonSelectBrand;
        protected global::System.Web.UI.WebControls.Button btnAddBrand;
        protected global::System.Web.UI.WebControls.Button btnDelBrand;
        protected global::System.Web.UI.WebControls.Label lblSelectBrand;
        protected global::System.Web.UI.WebControls.ListBox lbSelectBrand;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.WebControls.Button btnEdit;
        protected global::System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnReturn;
        protected global::System.Web.UI.HtmlControls.HtmlTable OperateTable;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.UserControl PageBottom;
    }
}
