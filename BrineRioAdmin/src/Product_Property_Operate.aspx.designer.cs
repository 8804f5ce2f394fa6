namespace BrineRio.Admin
{
    public partial class Product_Property_Operate
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.Label lblAdd;
        protected System.Web.UI.WebControls.Label lblEdit;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdName;
        protected System.Web.UI.WebControls.Label lblStartDate;
        protected System.Web.UI.WebControls.DropDownList ddlPropertyId;
        protected System.Web.UI.WebControls.Label lblOrderId;
        protected System.Web.UI.WebControls.TextBox txtOrderId;
        protected BrineRio.Control.HelpCtrl HelpCtrl1;
        protected System.Web.UI.WebControls.Label lblInputType;
        protected System.Web.UI.WebControls.RadioButtonList rblInputType;
        protected System.Web.UI.WebControls.Label lblDefaultValue;
        protected System.Web.UI.WebControls.TextBox txtDefaultValue;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdDefaultValue;
        protected System.Web.UI.WebControls.Panel pDefaultValue;
        protected System.Web.UI.WebControls.Label lblPropertyValue;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.WebControls.LinkButton lbADD;
        protected System.Web.UI.WebControls.LinkButton lbEdit;
        protected System.Web.UI.WebControls.LinkButton lbDel;
        protected System.Web.UI.WebControls.Label lblVotePropertyValue;
        protected System.Web.UI.WebControls.TextBox txtPropertyValue;
        protected System.Web.UI.WebControls.Button btnPropertyValueAdd;
        protected System.Web.UI.WebControls.Button btnPropertyValueEdit;
        protected System.Web.UI.WebControls.Panel AreaPropertyValue;
        protected BrineRio.Control.HelpCtrl HelpCtrl2;
        protected System.Web.UI.WebControls.Label lblSearch;
        protected System.Web.UI.WebControls.CheckBox cbSearch_disable;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.WebControls.Button btnEdit;
        protected System.Web.UI.HtmlControls.HtmlInputReset iptReset;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.UserControl PageBottom1;
    }
}
