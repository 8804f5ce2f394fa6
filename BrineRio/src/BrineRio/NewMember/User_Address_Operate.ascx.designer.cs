namespace BrineRio.NewMember
{
    public partial class User_Address_Operate
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.DropDownList ddlType;
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
        protected global::System.Web.UI.WebControls.ImageButton btnSearch;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvName;
        protected global::System.Web.UI.WebControls.RadioButtonList rblNickName;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvEmail;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator1;
        protected global::BrineRio.Control.AreaBox ddlAreaID;
        protected global::System.Web.UI.WebControls.TextBox txtAddress;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvAddress;
        protected global::System.Web.UI.WebControls.Repeater rptUserFields;
        protected global::System.Web.UI.WebControls.TextBox txtPostCode;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator revPostCode;
        protected global::System.Web.UI.WebControls.TextBox txtTel;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator3;
        protected global::System.Web.UI.WebControls.TextBox txtMoblie;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator rfvMoblie;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator txtPhone1;
        protected global::System.Web.UI.WebControls.Button btnComfirm;
        protected global::System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected global::System.Web.UI.WebControls.HiddenField IsEdit;
        protected global::System.Web.UI.WebControls.Label lblParam;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
