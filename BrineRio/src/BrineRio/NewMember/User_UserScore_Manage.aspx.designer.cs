namespace BrineRio.NewMember
{
    public partial class User_UserScore_Manage
    {
        protected global::System.Web.UI.WebControls.Label lblScore;
        protected global::System.Web.UI.WebControls.Label lblFrozenScore;
        protected global::System.Web.UI.WebControls.Label lblCanUseScore;
        protected global::System.Web.UI.WebControls.Label lblUseSorcePrecent;
        protected global::System.Web.UI.WebControls.Label Label12;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.TextBox txtScore;
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator RegularExpressionValidator14;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::System.Web.UI.WebControls.Button btnChange;
        protected global::System.Web.UI.HtmlControls.HtmlTable changeArea;
        protected global::System.Web.UI.WebControls.Repeater RpLike;
        protected global::System.Web.UI.WebControls.Label lblCardLock;
        protected global::System.Web.UI.WebControls.Label lblScore0;
        protected global::System.Web.UI.WebControls.Label lblNotEnough;
        protected global::System.Web.UI.WebControls.Label lblConvert;
        protected global::System.Web.UI.WebControls.Label lblDouble;
    }
}
