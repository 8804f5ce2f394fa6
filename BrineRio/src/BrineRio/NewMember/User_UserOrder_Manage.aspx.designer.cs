namespace BrineRio.NewMember
{
    public partial class User_UserOrder_Manage
    {
        protected global::System.Web.UI.WebControls.Button BtnDelete;
        protected global::System.Web.UI.WebControls.Button BtnDelete2;
        protected global::System.Web.UI.WebControls.DropDownList ddlOrderStatus;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOrder0;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOrder3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOrder5;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOrderAll;
        protected global::System.Web.UI.WebControls.Label lblComfirm;
        protected global::System.Web.UI.WebControls.Label lblDelete;
        protected global::System.Web.UI.WebControls.Label lblNodeleteL;
        protected global::System.Web.UI.WebControls.Label lblNodeleteS;
        protected global::System.Web.UI.WebControls.Label lblOrder;
        protected global::System.Web.UI.WebControls.Label lblParam;
        protected global::System.Web.UI.WebControls.Label lblPay;
        protected global::System.Web.UI.WebControls.Label lblSend;
        protected global::BrineRio.NewMember.PageList PageList1;
        protected global::System.Web.UI.WebControls.Repeater rpOrderList;
        protected global::System.Web.UI.WebControls.TextBox txtEnd;
        protected global::System.Web.UI.WebControls.TextBox txtOrder;
        protected global::System.Web.UI.WebControls.TextBox txtProduct;
        protected global::System.Web.UI.WebControls.TextBox txtStart;
    }
}
