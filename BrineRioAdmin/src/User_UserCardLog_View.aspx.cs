/*
 * Shows the usage log of one user card. The query id is looked up as a card, its number fills
 * lblNumber, and the log rows for that number are bound to the grid. An unknown id raises an alert
 * pointing back to User_UserCard_Manage.aspx, and any exception goes to utils.ShowErrorPage.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using BrineRio.Common;
    using BrineRio.Control;
    using BrineRio.Data;
    using BrineRio.Web.UI;

    public partial class User_UserCardLog_View : AdminPage
    {
        string strRequestID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            try
            {
                strRequestID = Request.QueryString["id"].ToString();
                CheckedIDS.Value = strRequestID;
                // A comma list such as "3,7", or any non-numeric id, makes Convert.ToInt64 throw
                // into the error page rather than the alert.
                DataTable dtTemp = DatabaseProvider.GetInstance().GetUserCardSearch(Convert.ToInt64(strRequestID), "", "");
                if (dtTemp.Rows.Count > 0)
                {
                    lblNumber.Text = dtTemp.Rows[0]["Number"].ToString();
                }
                else
                {
                    utils.JsAlert(Resources.Resource.InvalidUserCard, "User_UserCard_Manage.aspx");
                    // Returning here skips the log query, so the grid stays empty.
                    return;
                }
                DataTable dt = DatabaseProvider.GetInstance().GetUserCardLog(lblNumber.Text,"");
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();
            }
            catch (Exception ex)
            {
                utils.ShowErrorPage(ex);
            }
        }
    }
}
