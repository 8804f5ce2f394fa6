namespace BrineRio.Admin
{
    public partial class Report_Member_Count
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Label lblAdd;
        protected global::System.Web.UI.WebControls.Button btnExportExcel;
        protected global::System.Web.UI.WebControls.Label lblHead;
        protected global::System.Web.UI.WebControls.Label lblBuyRate;
        protected global::System.Web.UI.WebControls.Label lblTotalMemberInfo;
        protected global::System.Web.UI.WebControls.Label lblOrderMemberInfo;
        protected global::System.Web.UI.WebControls.Label lblTotalOrderInfo;
        protected global::System.Web.UI.WebControls.Label lblMemberBuyRateInfo;
        protected global::System.Web.UI.WebControls.Label lblTotalMember;
        protected global::System.Web.UI.WebControls.Label lblOrderMember;
        protected global::System.Web.UI.WebControls.Label lblTotalOrder;
        protected global::System.Web.UI.WebControls.Label lblMemberBuyRate;
        protected global::System.Web.UI.WebControls.Label lblMoneyRateInfos;
        protected global::System.Web.UI.WebControls.Label lblTotalMoneyInfo;
        protected global::System.Web.UI.WebControls.Label lblOrderRateInfo;
        protected global::System.Web.UI.WebControls.Label lblMoneyRateInfo;
        protected global::System.Web.UI.WebControls.Label lblTotalMoney;
        protected global::System.Web.UI.WebControls.Label lblOrderRate;
        protected global::System.Web.UI.WebControls.Label lblMoneyRate;
        protected global::System.Web.UI.WebControls.Label lblNonRate;
        protected global::System.Web.UI.WebControls.Label lblNonMemberInfo;
        protected global::System.Web.UI.WebControls.Label lblNonOrderInfo;
        protected global::System.Web.UI.WebControls.Label lblNonMoneyRateInfo;
        protected global::System.Web.UI.WebControls.Label lblNonMember;
        protected global::System.Web.UI.WebControls.Label lblNonOrder;
        protected global::System.Web.UI.WebControls.Label lblNonMoneyRate;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label lblTotalOrderAll;
        protected global::System.Web.UI.WebControls.Label lblMerberOrderPercent;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.Label lblTotalOrders;
        protected global::System.Web.UI.WebControls.Label lblTotalPrice;
        protected global::System.Web.UI.WebControls.Label lblMemberPercent;
        protected global::System.Web.UI.WebControls.Label lblNonMemberPercent;
        protected global::System.Web.UI.WebControls.Label lblMemberMoneyPercent;
        protected global::System.Web.UI.WebControls.Label lblNonMemberMoneyPercent;
        protected global::System.Web.UI.WebControls.Label lblExportTimeInfo;
        protected global::System.Web.UI.WebControls.Label lblExprotTime;
        protected global::System.Web.UI.WebControls.Label lblUserInfo;
        protected global::System.Web.UI.WebControls.Label lblUser;
        protected global::System.Web.UI.WebControls.HiddenField hfTableContent;
        protected global::System.Web.UI.UserControl PageBottom1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
