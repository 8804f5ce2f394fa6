namespace BrineRio.Admin
{
    public partial class Product_VirtualCard_Manage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected ManageHeader ManageHeader1;
        protected global::System.Web.UI.WebControls.Label lblCardNum;
        protected global::System.Web.UI.WebControls.TextBox txtSearchCardNum;
        protected global::System.Web.UI.WebControls.Label lblOrderNum;
        protected global::System.Web.UI.WebControls.TextBox txtOrderNum;
        protected global::System.Web.UI.WebControls.Label lblProductName;
        protected global::System.Web.UI.WebControls.TextBox txtSearchProductName;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.LinkButton btnAdd;
        protected global::System.Web.UI.WebControls.LinkButton btnEdit;
        protected global::System.Web.UI.WebControls.LinkButton btnDel;
        protected global::BrineRio.Control.BrineRioGridView GridViewShow;
        protected global::System.Web.UI.WebControls.Label lblSearchProduct;
        protected global::System.Web.UI.WebControls.TextBox txtProductName;
        protected global::System.Web.UI.WebControls.Button btnSearchProduct;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trSearchProduct;
        protected global::System.Web.UI.WebControls.Label lblProduct;
        protected global::System.Web.UI.WebControls.DropDownList ddlProductID;
        protected global::System.Web.UI.WebControls.Label lblCardNumber;
        protected global::System.Web.UI.WebControls.TextBox txtCardNumber;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trNumber;
        protected global::System.Web.UI.WebControls.Label lblCardPassWord;
        protected global::System.Web.UI.WebControls.TextBox txtCardPassWord;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator2;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trPassword;
        protected global::System.Web.UI.WebControls.CheckBox cbFileUp;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl1;
        protected global::System.Web.UI.WebControls.Label lblUploadArr;
        protected global::System.Web.UI.WebControls.FileUpload fuCardNumber;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trFileUp;
        protected global::System.Web.UI.WebControls.Button btnAddT;
        protected global::System.Web.UI.WebControls.Button btnEditT;
        protected global::System.Web.UI.WebControls.Panel ShowADD;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.HiddenField PageIndex;
        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected global::System.Web.UI.UserControl Alert;
        protected global::System.Web.UI.UserControl PageBottom1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
