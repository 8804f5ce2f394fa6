namespace BrineRio.NewMember
{
    public partial class User_ShopCard_Payment
    {
        protected global::System.Web.UI.WebControls.Label lblOrderNumber;
        protected global::System.Web.UI.WebControls.Label lblTotalPrice;
        protected global::System.Web.UI.WebControls.TextBox txtCardNumber;
        protected global::System.Web.UI.WebControls.DropDownList ddlCardList;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Label lblSuccess;
        protected global::System.Web.UI.WebControls.Label lblChoice;
        protected global::System.Web.UI.WebControls.Label lblMiss;
        protected global::System.Web.UI.WebControls.Label lblCardNoFull;
        protected global::System.Web.UI.WebControls.Label lblIsLock;
    }
}
