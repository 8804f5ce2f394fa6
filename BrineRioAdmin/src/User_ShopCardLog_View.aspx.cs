/*
 * Shows the usage log of one shopping card chosen by the id query value. BindData first looks up
 * the card by id to get its number, then searches the log by that number and binds the result. If
 * no card matches, it calls utils.JsAlert with the manage page as the target. Any exception, such
 * as a missing or non-numeric id, goes to utils.ShowErrorPage.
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
using BrineRio.Entity;

namespace BrineRio.Admin
{
    /// <summary>
    /// 查看购物卡使用日志页
    /// </summary>
    public partial class User_ShopCardLog_View : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// 请求的id值
        /// </summary>
        string strRequestID="";

        /// <summary>
        /// 页面加载相应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
			{
				BindData();
			}
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            try
            {
                // When id is absent, the indexer returns null and ToString throws into the catch
                // below; Convert.ToInt64 throws the same way on non-numeric text.
                strRequestID = Request.QueryString["id"].ToString();
                CheckedIDS.Value = strRequestID;
                DataTable dtNumber = DatabaseProvider.GetInstance().GetShopCardSearch(Convert.ToInt64(strRequestID), "");

                if (dtNumber.Rows.Count > 0)
                {
                    lblNumber.Text = dtNumber.Rows[0]["Number"].ToString();
                }
                else
                {
                    utils.JsAlert(Resources.Resource.InvalidShopCard, "User_ShopCard_Manage.aspx");
                    return;
                }
                // The log is searched by the card number just written to lblNumber, not by the id.
                DataTable dt = DatabaseProvider.GetInstance().GetShopCardLog("", lblNumber.Text);
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.DataBind();
            }
            catch (Exception exception)
            {
                utils.ShowErrorPage(exception);
            }
        }
    }
}
