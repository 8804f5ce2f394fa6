/*
 * Reads an in-progress order and its cart from two serialized cookies. It lets the admin pick a
 * delivery area and a delivery method, then writes that choice back into the order cookie before
 * redirecting to the next or previous step of the add-order flow. GetCache runs on every request
 * and fills src, which InitAreaList, row binding and UpdateData all read. If either cookie is
 * missing or fails to deserialize, the cookies are dropped from the response and the browser is
 * sent to the manage page. On first load the area box is set from the order, and the grid lists
 * delivery rows for that area. The hidden fields CheckedIDS and DeliveryID carry the selection
 * across postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using BrineRio.Common;
using BrineRio.Data;
using Resources;
using BrineRio.Control;
using BrineRio.Entity;
using System.Collections.Generic;
using BrineRio.Web.UI;
//
namespace BrineRio.Admin
{
	/// <summary>
	/// Order_Order_Add_Delivery算侧
	/// </summary>
	public partial class Order_Order_Add_Delivery : AdminPage
	{
        /// <summary>
        /// Order deserialized from the order cookie; stays null until GetCache succeeds, and every
        /// later step dereferences it.
        /// </summary>
        private Order src = null;
        /// <summary>
        /// Cart deserialized from the cart cookie; here it is only checked for null to decide
        /// whether the flow is still valid.
        /// </summary>
        private List<Cart> ctl = null;
        /// <summary>
        /// Page_Load事件
        /// </summary>
		protected void Page_Load(object sender, EventArgs e)
        {
            // Must run before the first-load branch because InitAreaList reads src; on failure it
            // redirects, which ends the request before the branch runs.
            GetCache();
            if (!this.IsPostBack)
            {
                // Runs before DataView because DataView reads AreaID.AreaID, which is assigned
                // here.
                InitAreaList();
                DataView();
            }
        }

        private void InitAreaList()
        {
            DataTable dtAll = DatabaseProvider.GetInstance().GetAreaAll();
            AreaID.TextField = "Name";
            AreaID.ValueField = "ID";
            AreaID.ParentField = "HeadID";
            // An AreaID of 0 in the stored order is shown as -1; btnNextPage_Click treats a
            // CheckedIDS of "-1" as no selection.
            if (src.AreaID == 0)
                AreaID.AreaID = -1;
            else
                AreaID.AreaID = src.AreaID;

            // A null or empty area table leaves the area box with no data source rather than an
            // empty table.
            if (dtAll != null && dtAll.Rows.Count > 0)
            {
                AreaID.DataSource = dtAll;
            }
            else
            {
                AreaID.DataSource = null;
            }
            // Seeds the hidden fields from the stored order, e.g. AreaID 0 gives CheckedIDS "-1"
            // and DeliveryID 0 gives "0".
            CheckedIDS.Value = AreaID.AreaID.ToString().Trim();
            DeliveryID.Value = src.DeliveryID.ToString().Trim();
        }

        /// <summary>
        /// 数据显示
        /// </summary>
        private void DataView()
        {
            int zoneID = AreaID.AreaID;
            string str = zoneID.ToString();
            // The area id is passed to the query as a string, so -1 is sent as "-1".
            DataTable areaTable = DatabaseProvider.GetInstance().GetIndexdeliverybyid(str);
            // When no delivery rows come back, the grid is not rebound and keeps whatever it last
            // showed.
            if (areaTable != null && areaTable.Rows.Count > 0)
            {
                this.GridViewShow.DataSource = areaTable.DefaultView;
                // PageSize equals the row count so every delivery method appears on a single page.
                this.GridViewShow.PageSize = areaTable.Rows.Count;
                this.GridViewShow.DataBind();
            }
        }
        /// <summary>
        /// 获取缓存数据
        /// </summary>
        private void GetCache()
        {
            try
            {
                // A missing cookie makes the indexer return null, so .Value throws and the general
                // catch below sends the user back to the manage page.
                src = (Order)utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAdd].Value);
                ctl = (List<Cart>)utils.Deserialize(Request.Cookies[Resources.Resource.OrderCookieAddCart].Value); 
                if (src == null || ctl == null)
                {
                    RetrunManage();
                    return;
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrown so that the abort raised by the redirect inside RetrunManage is not
                // caught by the general catch and redirected a second time.
                throw;
            }
            catch
            {
                RetrunManage();
                return;
            }
        }

        /// <summary>
        /// 返回管理页
        /// </summary>
        private void RetrunManage()
        {
            try
            {
                try
                {
                    // Removing from Response.Cookies only drops cookies queued on this response;
                    // each removal is wrapped so that a failure cannot block the redirect.
                    Response.Cookies.Remove(Resources.Resource.OrderCookieAdd);
                }
                catch { }
                try
                {
                    Response.Cookies.Remove(Resources.Resource.OrderCookieAddCart);
                }
                catch { }
                Response.Redirect(Resources.PageFlow.Order_Order_Add_Delivery_ManagePage);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // The redirect ends the request by throwing ThreadAbortException, which must pass
                // through rather than reach the error page.
                throw;
            }
            catch (Exception err)
            {
                // Any other failure during the redirect shows the error page.
                utils.ShowErrorPage(err);
            }
        }
        /// <summary>
        /// GridViewShow_RowDataBound事件
        /// </summary>
        protected void GridViewShow_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                HtmlInputRadioButton rbo = e.Row.Cells[0].FindControl("RadioBoxID") as HtmlInputRadioButton;
                // Matches the stored DeliveryID, as text, against each row radio's DeliveryID
                // attribute, e.g. stored 3 checks the row whose attribute is "3".
                if (src.DeliveryID.ToString().Trim() == rbo.Attributes["DeliveryID"].Trim())
                {
                    rbo.Checked = true;
                }
            }
        }

        /// <summary>
        /// btnSearch_Click事件
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataView();
        }
        /// <summary>
        /// btnNextPage_Click事件
        /// </summary>
        protected void btnNextPage_Click(object sender, EventArgs e)
        {
            // The checks run in order: an empty grid and an area value of "-1" both give the same
            // prompt, and only then is an empty value tested.
            if (this.GridViewShow.Rows.Count == 0)
            {
                utils.JsAlert("请选择配送方式！");
            }
            else if (this.CheckedIDS.Value == "-1")
            {
                utils.JsAlert("请选择配送方式！");
            }
            else if (this.CheckedIDS.Value == "")
            {
                // An empty CheckedIDS shows the message held in the AlertInfo hidden field.
                utils.JsAlert(this.AlertInfo.Value);
            }
            else
            {
                // The cookie is set before the redirect so that it travels on the redirect
                // response.
                UpdateData();
                Response.Redirect(Resources.PageFlow.Order_Order_Add_Delivery_NextPage);
            }
        }
        /// <summary>
        /// btnPrevPage_Click事件
        /// </summary>
        protected void btnPrevPage_Click(object sender, EventArgs e)
        {
            // Going back also saves the current selection, so returning to this step restores it.
            UpdateData();
            Response.Redirect(Resources.PageFlow.Order_Order_Add_Delivery_PrevPage);
        }
        /// <summary>
        /// 更新缓存数据
        /// </summary>
        private void UpdateData()
        {
            // Stores the hidden field text as-is into Delivery.
            src.Delivery = CheckedIDS.Value;
            // An empty DeliveryID becomes 0; any other non-numeric text makes Convert.ToInt32
            // throw a FormatException.
            src.DeliveryID = (DeliveryID.Value == "" ? 0 : Convert.ToInt32(DeliveryID.Value));
            src.AreaID = AreaID.AreaID;
            // Only the order cookie is rewritten; the cart cookie is left untouched.
            HttpCookie cookie = new HttpCookie(Resources.Resource.OrderCookieAdd, utils.Serialize(src));
            base.Response.SetCookie(cookie);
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
