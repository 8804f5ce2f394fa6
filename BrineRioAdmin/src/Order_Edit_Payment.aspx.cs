/*
 * Runs as a popup that lists payment methods and, on selection, sets the chosen payment on an
 * order and reloads the window that opened it. OrderNumber and OpenerName come from the request on
 * every load, and the grid is bound only on the first load. btnSelect_Click looks up the payment
 * named in the hidden CheckedIDS field, updates the order, and writes a script that navigates the
 * opener and closes the popup.
 */
using System;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Control;
using BrineRio.Entity;
using System.Web;
using BrineRio.Web.UI;
using System.Web.UI.WebControls;
using Resources;
using System.Data;
//
namespace BrineRio.Admin
{
	/// <summary>
	/// Order_Order_Edit_Payment算侧
	/// </summary>
	public partial class Order_Order_Edit_Payment : AdminPage
	{
        private string OrderNumber = "";
        private string OpenerName = "";
        /// <summary>
        /// Page_Load事件
        /// </summary>
		protected void Page_Load(object sender, EventArgs e)
        {
            OrderNumber = utils.BrineRioRequest("OrderNumber");
            OpenerName = utils.BrineRioRequest("OpenerName");
            if (!this.IsPostBack)
            {
                InitPage();
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void InitPage()
        {
            // The grid is bound once; postbacks rely on view state to keep the rows.
            DataView paymentList = DatabaseProvider.GetInstance().GetIndexpaymentsearch("1").DefaultView;
            this.GridViewShow.DataSource = paymentList;
            this.GridViewShow.DataBind();
        }

        /// <summary>
        /// btnSelect_Click事件
        /// </summary>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            DataTable dtable = null;
            int RE = 0;
            string payName = "";
            try
            {
                dtable = DatabaseProvider.GetInstance().GetPaymentByName(CheckedIDS.Value);
                // When no payment matches CheckedIDS, nothing is written and the popup stays open.
                if (dtable != null && dtable.Rows.Count > 0)
                {
                    payName = dtable.Rows[0]["Name"].ToString();
                    RE = DatabaseProvider.GetInstance().UpdatePaymentByUser(OrderNumber, CheckedIDS.Value);

                    Response.Write("<script >\n");
                    // Builds OpenerName + ".aspx?id=" + OrderNumber, URL-encoding each part and
                    // then escaping it for the single-quoted script string, e.g. "Order_View" and
                    // "A1" give 'Order_View.aspx?id=A1'.
                    Response.Write("    opener.location = '" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(OpenerName)) + ".aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(OrderNumber)) + "';\n");
                    Response.Write("    window.close();\n");
                    Response.Write("</script>\n");
                }
            }
            catch { }
        }
        #region 页面对象

        /// <summary>
        /// 包装控制器＋全局对象
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        #endregion

	}
}
