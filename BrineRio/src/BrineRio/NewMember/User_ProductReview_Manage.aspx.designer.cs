namespace BrineRio.NewMember
{
    public partial class User_ProductReview_Manage
    {
        protected global::System.Web.UI.WebControls.Repeater rpProductReviewList;
        protected PageList PageList1;
        protected global::System.Web.UI.WebControls.Label lblParam;
        protected global::System.Web.UI.WebControls.Label lblDelete;
    }
}
