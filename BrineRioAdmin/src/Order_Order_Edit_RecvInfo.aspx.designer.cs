namespace BrineRio.Admin
{
    public partial class Order_Order_Edit_RecvInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.WebControls.Label lblAdd;

        protected global::System.Web.UI.WebControls.Label lblUserAddress;

        protected global::System.Web.UI.WebControls.RadioButtonList ddlUserAdress;

        protected global::System.Web.UI.WebControls.Button btnSelect;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.TextBox txtName;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.RadioButtonList rblNickName;

        protected global::System.Web.UI.WebControls.Label Label8;

        protected global::System.Web.UI.WebControls.TextBox txtEmail;

        protected global::System.Web.UI.WebControls.Label Label7;

        protected global::System.Web.UI.WebControls.TextBox txtAddress;

        protected global::System.Web.UI.WebControls.Label Label6;

        protected global::System.Web.UI.WebControls.TextBox txtPostCode;

        protected global::System.Web.UI.WebControls.Label Label5;

        protected global::System.Web.UI.WebControls.TextBox txtTel;

        protected global::System.Web.UI.WebControls.Label Label10;

        protected global::System.Web.UI.WebControls.TextBox txtMoblie;

        protected global::System.Web.UI.WebControls.Label Label9;

        protected global::System.Web.UI.WebControls.TextBox txtFlag;

        protected global::System.Web.UI.WebControls.Button btnOK;

        protected global::System.Web.UI.WebControls.Button btnCancel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl content1;

        protected global::System.Web.UI.UserControl PageBottom;

        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;

        protected global::System.Web.UI.WebControls.HiddenField PageIndex;

        protected global::System.Web.UI.WebControls.HiddenField MaxPageIndex;

        protected global::System.Web.UI.UserControl Alert;

        protected global::BrineRio.Control.ActiveControl ActiveControl;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
