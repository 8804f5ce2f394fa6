namespace BrineRio.Admin
{
    public partial class User_UserGroup_Operate
    {
        protected global::System.Web.UI.WebControls.Label lblAdd;
        protected global::System.Web.UI.WebControls.Label lblEdit;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::BrineRio.Control.NumberBox txtID;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvName;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::BrineRio.Control.ImageBox txtICO;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::BrineRio.Control.ImageBox txtSrc;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl2;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.RadioButton RadioButton1;
        protected global::System.Web.UI.WebControls.RadioButton RadioButton2;
        protected global::System.Web.UI.WebControls.TextBox txtMinMoney;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl1;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::BrineRio.Control.NumberBox txtDiscount;
        protected global::System.Web.UI.WebControls.Label Label11;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl3;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::System.Web.UI.WebControls.RadioButtonList rblIsDefault;
        protected global::System.Web.UI.WebControls.Label Label9;
        protected global::System.Web.UI.WebControls.RadioButtonList rblIsShowPrice;
        protected global::System.Web.UI.WebControls.Button btnAddSubmit;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.Button btnReturn;
        protected global::System.Web.UI.WebControls.Panel PanelShow;
        protected global::System.Web.UI.UserControl PageBottom;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.HiddenField IsEdit;
        protected global::System.Web.UI.WebControls.HiddenField PageIndex;
        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected global::System.Web.UI.UserControl Alert;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
