namespace BrineRio.NewMember
{
    public partial class User_Gbook_Operate
    {
        protected global::System.Web.UI.WebControls.Label lblAll;
        protected global::System.Web.UI.WebControls.RadioButtonList rblMenuID;
        protected global::System.Web.UI.WebControls.Repeater rptMyOrder;
        protected global::System.Web.UI.WebControls.TextBox txtContent;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::BrineRio.Control.NumberBox txtTelphone;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
    }
}
