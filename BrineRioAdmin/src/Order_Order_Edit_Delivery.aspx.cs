/*
 * Handles the delivery-choice step of the add-order flow, with cookie names and page addresses
 * written as literals. GetCache restores the order and the cart on each request. On first load
 * InitAreaList sets up the area picker from the order's saved area, and DataView lists the
 * delivery options for that area, with RowDataBound checking the option the order already has. The
 * hidden fields CheckedIDS and DeliveryID carry the choice back on postback. UpdateData writes
 * that choice, with the area, into the order cookie before either navigation redirect.
 */
namespace BrineRio.Admin
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Data;

    using BrineRio.Common;
    using BrineRio.Web.UI;
    using BrineRio.Control;
    using System.Collections.Generic;
    using BrineRio.Entity;
    using BrineRio.Data;
    
    /// <summary>
    /// Order_Order_Edit_Delivery 的摘要说明。
    /// </summary>
    public class Order_Order_Edit_Delivery : BrineRio.Web.UI.AdminPage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.Label lblAdd;
        protected System.Web.UI.WebControls.Label Label1;
        protected BrineRio.Control.AreaBox AreaID;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected BrineRio.Control.BrineRioGridView GridViewShow;
        protected System.Web.UI.WebControls.Button btnPrevPage;
        protected System.Web.UI.WebControls.Button btnNextPage;
        protected System.Web.UI.UserControl PageBottom;
        protected System.Web.UI.WebControls.HiddenField CheckedIDS;
        protected System.Web.UI.WebControls.HiddenField DeliveryID;
        protected System.Web.UI.WebControls.HiddenField AlertInfo;
        protected System.Web.UI.UserControl Alert;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Page names for the redirects, written as literals.
        /// </summary>
        string strManagePage = "Order_Order_Manage.aspx";
        string strPrevPage = "Order_Order_Add_RecvInfo.aspx";
        string strNextPage = "Order_Order_Add_Payment.aspx";

        Entity.Order src = null;
        System.Collections.Generic.List<Entity.Cart> ctl = null;

        protected void Page_Load(object sender, System.EventArgs e)
		{
            this.GetCache();

			if (!Page.IsPostBack)
			{
                this.InitAreaList();
                this.DataView();
			}
            
        }

        private void InitAreaList()
        {
            // The area box builds its tree from the Name, ID and HeadID columns; an order with
            // AreaID 0 starts with -1 selected.
            DataTable dt = DatabaseProvider.GetInstance().GetAreaAll();
            AreaID.TextField = "Name";
            AreaID.ValueField = "ID";
            AreaID.ParentField = "HeadID";

            if (src.AreaID == 0)
                AreaID.AreaID = -1;
            else
                AreaID.AreaID = src.AreaID;

            if (dt != null && dt.Rows.Count > 0)
            {
                AreaID.DataSource = dt;
            }
            else
            {
                AreaID.DataSource = null;
            }
            // Seeds the hidden fields with the current area and delivery, so an unchanged page
            // posts back the saved choice.
            CheckedIDS.Value = AreaID.AreaID.ToString().Trim();
            DeliveryID.Value = src.DeliveryID.ToString().Trim();
        }

        private void DataView()
        {
            
            // Lists delivery options for the area now in the picker; with no rows the grid is not
            // rebound, so after a search it keeps its previous rows.
            int Tid = AreaID.AreaID;
            string Id = Tid.ToString();
            DataTable dt = DatabaseProvider.GetInstance().GetIndexdeliverybyid(Id);


            if (!(dt == null || dt.Rows.Count <= 0))
            {
                GridViewShow.DataSource = dt.DefaultView;
                GridViewShow.PageSize = dt.Rows.Count;
                GridViewShow.DataBind();
            }
            
        }

        /// <summary>
        /// 获取缓存
        /// </summary>
        private void GetCache()
        {
            try
            {
                //获取缓存
                this.src = (Entity.Order)utils.Deserialize(Request.Cookies["Order_Order_Add"].Value);
                this.ctl = (System.Collections.Generic.List<Entity.Cart>)utils.Deserialize(Request.Cookies["Order_Order_AddCart"].Value);
                //清楚非法缓存
                if (this.src == null || this.ctl == null)
                {
                    this.RetrunManage();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch
            {
                this.RetrunManage();
            }
        }

        /// <summary>
        /// 返回管理界面
        /// </summary>
        private void RetrunManage()
        {
            try
            {              
                try
                {
                    Response.Cookies.Remove("Order_Order_Add");
                }
                catch { }
                try
                {
                    Response.Cookies.Remove("Order_Order_AddCart");
                }
                catch { }
                Response.Redirect(strManagePage);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Passes on the redirect's ThreadAbortException; other errors show the error page.
                throw;
            }
            catch(Exception exp)
            {
                utils.ShowErrorPage(exp);
            }
        }
         

        protected void GridViewShow_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // A row's radio is checked when its DeliveryID attribute equals the order's saved
                // delivery ID, both compared as trimmed strings.
                HtmlInputRadioButton radio = e.Row.Cells[0].FindControl("RadioBoxID") as HtmlInputRadioButton;
                if (src.DeliveryID.ToString().Trim() == radio.Attributes["DeliveryID"].Trim())
                {
                    radio.Checked = true;
                }
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataView();
        }

        protected void btnNextPage_Click(object sender, EventArgs e)
        {
            // An empty CheckedIDS blocks moving on and shows the message held in the AlertInfo
            // hidden field.
            if (CheckedIDS.Value == "")
            {
                utils.JsAlert(AlertInfo.Value);
            }
            else
            {
                UpdateData();
                Response.Redirect(strNextPage);
            }
            
        }

        protected void btnPrevPage_Click(object sender, EventArgs e)
        {
            // Going back saves the choice without the empty check.
            UpdateData();
            Response.Redirect(strPrevPage);
        }

        private void UpdateData()
        {
            // Delivery takes the CheckedIDS text and an empty DeliveryID field becomes 0; the
            // updated order is then serialized into the order cookie.
            src.Delivery = CheckedIDS.Value;
            src.DeliveryID = DeliveryID.Value == "" ? 0 : Convert.ToInt32(DeliveryID.Value);
            src.AreaID = AreaID.AreaID;
            HttpCookie cookie = new HttpCookie("Order_Order_Add", utils.Serialize(this.src));
            Response.SetCookie(cookie);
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
