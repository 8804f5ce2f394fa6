/*
 * Lists the price-change log for one order number and lets the admin delete an entry or open an
 * order view. The number comes from the id request value on first load and from the search box on
 * postbacks. Each bind sorts the log by descending ID.
 */
namespace BrineRio.Admin
{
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
    using BrineRio.Web.UI;
    /// <summary>
    /// Order_Order_View_Dailog 的摘要说明。
    /// </summary>
    public class Order_Order_View_Dailog : BrineRio.Web.UI.AdminPage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected ManageHeader PageHead;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtOrderNumber;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Label lblSelectAll;
        protected System.Web.UI.WebControls.LinkButton btnView;
        protected System.Web.UI.WebControls.LinkButton btnDel;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected System.Web.UI.UserControl PageBottom1;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField PageIndex;
        protected System.Web.UI.WebControls.HiddenField MaxPageIndex;
        protected System.Web.UI.UserControl Alert;
        protected BrineRio.Control.ActiveControl ActiveControl;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        string OrderNumber = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                // First load takes the order number from the request and shows it in the search
                // box.
                OrderNumber = utils.BrineRioRequest("id");
                txtOrderNumber.Text = OrderNumber;


                this.DataView();
            }
            else
            {
                // Page_Load runs before click handlers, so searches and rebinds after a delete use
                // whatever number is in the box.
                OrderNumber = txtOrderNumber.Text;
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void DataView()
        {
            DataTable dt = null;


            dt = DatabaseProvider.GetInstance().GetOrderPriceModifytLog(OrderNumber);


            // Highest ID first.
            dt.DefaultView.Sort = " ID DESC";
            GridViewShow.DataSource = dt.DefaultView;
            GridViewShow.DataBind();

        }


        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataView();
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            #region 删除数据

            try
            {
                string IDS = CheckedIDS.Value;
                // CheckedIDS is split on '|' and its first part is the log ID, e.g. "17|X" deletes
                // row 17 of Web_OrderPriceModifytLog; any error is swallowed.
                string DelID = IDS.Split('|')[0];
                //删除并重新绑定
                int cout = BrineRio.Data.DatabaseProvider.GetInstance().DelForID("Web_OrderPriceModifytLog", DelID);
                DataView();
            }
            catch { }
            #endregion
        }

       
        protected void btnView_Click(object sender, EventArgs e)
        {
            string IDS = CheckedIDS.Value;

            string[] IDParts = IDS.Split('|');
            // Needs at least two '|' parts; the second is put in single quotes in the query, so
            // "17|X" opens Order_Order_View.aspx?id='X'.
            if (IDParts.Length < 2)
            {
                return;
            }
            string DelID = IDParts[1];
            Response.Redirect(string.Format("Order_Order_View.aspx?id='{0}'", DelID));
        }


        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
    }
}
