namespace BrineRio.Admin
{
    public partial class Product_StockLog_Operate
    {
        protected global::System.Web.UI.WebControls.Label lblAdd;
        protected global::System.Web.UI.WebControls.Label lblSearchProductName;
        protected global::System.Web.UI.WebControls.TextBox txtSearchProductName;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trSearchProduct;
        protected global::System.Web.UI.WebControls.Label lblSelectProduct;
        protected global::System.Web.UI.WebControls.DropDownList ddlProductList;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow selProduct;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList ddlSpecList;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl1;
        protected global::System.Web.UI.WebControls.Label lblIsOut;
        protected global::System.Web.UI.WebControls.DropDownList ddlIsOut;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.Label lblCount;
        protected global::System.Web.UI.WebControls.TextBox txtCount;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator5;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton Button1;
        protected global::System.Web.UI.UserControl PageBottom1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
