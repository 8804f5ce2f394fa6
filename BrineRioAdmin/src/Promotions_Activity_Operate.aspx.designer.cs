namespace BrineRio.Admin
{
    public partial class Promotions_Activity_Operate
    {
        protected global::System.Web.UI.WebControls.Label lblAdd;
        protected global::System.Web.UI.WebControls.Label lblEdit;
        protected global::System.Web.UI.WebControls.HyperLink lkReturn;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator6;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::BrineRio.Control.ImageBox imgSrcDetail;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::BrineRio.Control.ImageBox imgSrcList;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl9;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.CheckBoxList cblUserGroup;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl2;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator revStartDate;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator1;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl3;
        protected global::System.Web.UI.WebControls.Label Label10;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator revEndDate;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl1;
        protected global::System.Web.UI.WebControls.Label Label16;
        protected global::System.Web.UI.WebControls.TextBox txtSpecialDate;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl4;
        protected global::System.Web.UI.WebControls.Label Label9;
        protected global::BrineRio.Control.SelectListBox sblProduct;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl10;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::BrineRio.Control.NumberBox txtBeginAmount;
        protected global::BrineRio.Control.NumberBox txtEndAmount;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl5;
        protected global::System.Web.UI.WebControls.Label Label15;
        protected global::BrineRio.Control.NumberBox txtCount;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl6;
        protected global::System.Web.UI.WebControls.Label Label13;
        protected global::BrineRio.Control.SelectListBox sblGift;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl7;
        protected global::System.Web.UI.WebControls.Label Label14;
        protected global::System.Web.UI.WebControls.ListBox lstCoupon;
        protected global::System.Web.UI.WebControls.TextBox TextBox1;
        protected global::BrineRio.Control.HelpCtrl HelpCtrl8;
        protected global::System.Web.UI.WebControls.Label Label11;
        protected global::BrineRio.Control.NumberBox txtScore;
        protected global::System.Web.UI.WebControls.Label Label12;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnSelectPicture;
        protected global::BrineRio.Control.FCKeditor txtContent;
        protected global::System.Web.UI.WebControls.Button btnAdd;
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
