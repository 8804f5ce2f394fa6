/*
 * Pop-up dialog that lists payment methods in a grid and lets the user change the payment method
 * of the order named in the query string. The order number is read on every request because the
 * select button's postback needs it. The grid is bound only on the first request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Control;
using BrineRio.Data;
using BrineRio.Entity;

namespace BrineRio.NewMember
{
    public partial class User_SelectPay_Dialog : BrineRio.Web.UI.MemberPage
    {
        private string ordernumber = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            ordernumber = Request.QueryString["OrderNumber"] == "" ? "" : Request.QueryString["OrderNumber"];
            if (!IsPostBack)
            {
                InitPage();
            }
        }
        private void InitPage()
        {
            DataView dv = DatabaseProvider.GetInstance().GetIndexpaymentsearch("1").DefaultView;
            GridViewShow.DataSource = dv;
            GridViewShow.DataBind();
        }

        protected void btnSelect_Click(object sender, EventArgs e)
        {
            // Nothing is saved unless IsOwnOrder accepts the order row; the dialog still closes
            // either way.
            if (IsOwnOrder(DatabaseProvider.GetInstance().GetOrderByNumber(ordernumber)))
                DatabaseProvider.GetInstance().UpdatePaymentByUser(ordernumber, CheckedIDS.Value);
            // The script reloads the window that opened the dialog so it shows the new payment
            // method, then closes the pop-up.
            Response.Write("<script>opener.location.reload();window.close();</script>");
        }
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }
        protected new HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
    }
}
