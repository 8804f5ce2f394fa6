/*
 * Read-only dialog for one record, chosen by the integer "id" query value. It fills the name and
 * date labels from GetSnatchSearch and binds the full log from GetSnatchLogAll to the grid. It
 * then reduces that log with utils.OnlyAndMin and shows the first remaining row in the user,
 * email, date and price labels. Whatever id survives, or "" after a failure, is stored in
 * CheckedIDS for the client page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;
using Resources;

using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class Promotions_IndianaJones_Dailog : AdminPage
    {
        private const string strReturnPage = "Promotions_IndianaJones_Manage.aspx";
        /// <summary>
        /// This is set during BindData, and its final value is copied into CheckedIDS.
        /// </summary>
        private string strRequestID="";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            //获取Request数据
            try
            {

                // A missing id makes the indexer return null and ToString throw, which sends
                // control to the catch and blanks the id.
                strRequestID = Request.QueryString["id"].ToString();

                // A non-integer id skips every lookup but is still copied into CheckedIDS below.
                if (utils.IsInt32(strRequestID))
                {
                    DataTable dt = DatabaseProvider.GetInstance().GetSnatchSearch((long)Convert.ToInt32(strRequestID), "", "", "", "","","");
                    // If no row matches, Rows[0] throws, and the catch blanks the id.
                    lblName.Text = dt.Rows[0]["Name"].ToString();
                    lblStartDate.Text = dt.Rows[0]["StartDate"].ToString();
                    lblEndDate.Text = dt.Rows[0]["EndDate"].ToString();

                    //中奖记录
                    dt = DatabaseProvider.GetInstance().GetSnatchLogAll(Convert.ToInt64(strRequestID));
                    // The grid gets the full log before dt is replaced by the reduced table on the
                    // next step.
                    GridViewShow.DataSource = dt.DefaultView;
                    GridViewShow.DataBind();


                    //最后竞拍信息
                    dt = utils.OnlyAndMin(dt, "");

                    // This guard leaves the bid labels empty when the reduced table has no rows.
                    if (dt.Rows.Count > 0)
                    {
                        lblUserName.Text = dt.Rows[0]["UserName"].ToString();
                        lblEmail.Text = dt.Rows[0]["Email"].ToString();
                        lblDate.Text = dt.Rows[0]["Date"].ToString();
                        lblPrice.Text = dt.Rows[0]["Price"].ToString();
                    }
                }
            }
            catch
            {
                strRequestID = "";
            }
            // This runs after both the success path and the catch, so CheckedIDS always ends up
            // holding either the id or "".
            CheckedIDS.Value = strRequestID;
        }
    }
}
