/*
 * Lists the logged-in member's orders ten per page, either filtered by a status tab or by a search
 * over order number, product name, status and date range, and lets the member act on the checked
 * rows. Page_Load first handles a single-order status change requested through OrderNumber and
 * sends the browser back to the referrer. It then checks the numeric query parameters, and on a
 * first request calls InitSearchPage when "s" is present or InitPage otherwise. Both set-up
 * methods build page links that carry the current criteria, so later pages come back through the
 * same query-string path before binding rpOrderList. The delete and cancel handlers read the
 * checked rows through Selected, skip orders that IsOwnOrder rejects, and change only orders whose
 * StatusID is 0 before reloading the current URL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using Resources;

namespace BrineRio.NewMember
{
    /// <summary>
    /// 订单管理
    /// </summary>
    public partial class User_UserOrder_Manage : BrineRio.Web.UI.MemberPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The OrderNumber action runs before anything else. Response.Redirect(string) ends the
            // response by default, so the list set-up below does not run for this request.
            if (!string.IsNullOrEmpty(Request.QueryString["OrderNumber"]))
            {
                string orderNumber = Request.QueryString["OrderNumber"];
                // Status "4" is written only when IsOwnOrder accepts the table looked up for that
                // number. The redirect back to the referrer happens in either case.
                if (IsOwnOrder(DatabaseProvider.GetInstance().GetOrderByNumber(orderNumber)))
                {
                    DatabaseProvider.GetInstance().UpdateOrderStatus(orderNumber, "", "4");
                }
                Response.Redirect(Request.UrlReferrer.AbsoluteUri);
            }
            // ischecked turns false when OrderStatus, s or pageIndex is present but fails IsInt32.
            // In that case only the lblParam alert is shown and no list is bound. A parameter that
            // is absent or empty counts as valid.
            bool ischecked = true;
            if (!string.IsNullOrEmpty(Request.QueryString["OrderStatus"]))
            {
                if (!BrineRio.Common.utils.IsInt32(Request.QueryString["OrderStatus"]))
                {
                    ischecked = false;
                }
            }
            if (!string.IsNullOrEmpty(Request.QueryString["s"]))
            {
                if (!BrineRio.Common.utils.IsInt32(Request.QueryString["s"]))
                {
                    ischecked = false;
                }
            }
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                if (!BrineRio.Common.utils.IsInt32(Request.QueryString["pageIndex"]))
                {
                    ischecked = false;
                }
            }
            if (!ischecked)
            {
                BrineRio.Common.utils.JsAlert(transJsContent(lblParam.Text));
            }
            else
            {
                // A missing OrderStatus becomes the empty string, which InitPage and
                // InitSearchPage treat as the all-orders tab.
                orderstatus = Request.QueryString["OrderStatus"] == null ? "" : Request.QueryString["OrderStatus"];
                // lblDelete.Text is placed inside a single-quoted JavaScript string, so returning
                // false from the confirm dialog cancels the postback.
                BtnDelete.Attributes.Add("onclick", "return confirm('" + lblDelete.Text + "')");
                BtnDelete2.Attributes.Add("onclick", "return confirm('" + lblDelete.Text + "')");
                // The list is bound only on the first request. On a postback, the repeater rebuilt
                // from view state supplies Selected to the button handlers, and btnSearch_Click
                // rebinds the list itself.
                if (!Page.IsPostBack)
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["s"]))
                    {
                        InitSearchPage(orderstatus, Request.QueryString["s"]);
                        ischecked = BrineRio.Common.utils.IsInt32(Request.QueryString["s"]);
                    }
                    else
                    {
                        InitPage(orderstatus);
                    }
                }
            }
        }

        /// <summary>
        /// Holds the status filter taken from the query string in Page_Load, as a string rather
        /// than a number.
        /// </summary>
        public string orderstatus;

        #region 初始化页面

        /// <summary>
        /// 初始化页面
        /// </summary>
        /// <param name="strOrderStatus">订单状态</param>
        private void InitPage(string strOrderStatus)
        {
            // All four tabs are reset to normalArea before one is marked. A status other than
            // empty, 0, 3 or 5 leaves no tab selected and keeps the page's existing Title.
            divOrderAll.Attributes["class"] = "normalArea";
            divOrder0.Attributes["class"] = "normalArea";
            divOrder3.Attributes["class"] = "normalArea";
            divOrder5.Attributes["class"] = "normalArea";
            if (string.IsNullOrEmpty(strOrderStatus))
            {
                divOrderAll.Attributes["class"] = "selectedArea";
                Title = "订单管理";
            }
            else if (strOrderStatus == "0")
            {
                divOrder0.Attributes["class"] = "selectedArea";
                Title = "待付款订单";
            }
            else if (strOrderStatus == "3")
            {
                divOrder3.Attributes["class"] = "selectedArea";
                Title = "已发货订单";
            }
            else if (strOrderStatus == "5")
            {
                divOrder5.Attributes["class"] = "selectedArea";
                Title = "完成订单";
            }
            
            // The status dropdown is refilled from GetOrderStatesAll, with
            // Resources.Resource.SelectAll and an empty value passed to BindSelect.
            DataView dv = DatabaseProvider.GetInstance().GetOrderStatesAll("").DefaultView;
            utils.BindSelect(ddlOrderStatus, dv, Resources.Resource.SelectAll, "");

            // The page count is rounded up and is never below 1. For example, 25 orders give 25 %
            // 10 = 5, so 25 / 10 + 1 = 3 pages. 20 orders give exactly 2 pages. 0 orders still
            // give 1 page, so one link exists.
            int pageSize = 10;
            int count = DatabaseProvider.GetInstance().GetOrderCountByUserName(this.LoginID, strOrderStatus);
            int pageCount = 1;
            if (count > pageSize)
            {
                if (count % pageSize == 0)
                {
                    pageCount = count / pageSize;
                }
                else
                {
                    pageCount = (count / pageSize) + 1;
                }
            }
            // One link is built per page. OrderStatus is added only when it is non-empty, so the
            // all-orders links carry pageIndex alone.
            List<string> lstUrl = new List<string>();
            for (int i = 0; i < pageCount; i++)
            {
                if (string.IsNullOrEmpty(strOrderStatus))
                {
                    lstUrl.Add("User_UserOrder_Manage.aspx?pageIndex=" + Convert.ToString(i + 1));
                }
                else
                {
                    lstUrl.Add("User_UserOrder_Manage.aspx?OrderStatus=" + strOrderStatus + "&pageIndex=" + Convert.ToString(i + 1));
                }
            }
            PageList1.PageLinkList = lstUrl;
            PageList1.RecordCount = count;

            // The requested page is capped at pageCount. For example, pageIndex=7 with 3 pages
            // binds page 3.
            int pageIndex = 1;
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                pageIndex = Convert.ToInt32(Request.QueryString["pageIndex"]);
                if (pageIndex > pageCount)
                {
                    pageIndex = pageCount;
                }
            }
            PageList1.PageIndex = pageIndex;
            BindRepeat(this.LoginID, strOrderStatus, pageIndex, pageSize);
        }

        /// <summary>
        /// 初始化查询
        /// </summary>
        /// <param name="strOrderStatus">订单状态</param>
        /// <param name="search">是否载入搜索</param>
        private void InitSearchPage(string strOrderStatus, string search)
        {
            // A non-empty search argument means the request came from a page link with "s", so the
            // criteria come from the query string. An empty one means it came from
            // btnSearch_Click, where the text boxes and dropdown already hold the posted input.
            DataView dv;
            if (!string.IsNullOrEmpty(search))
            {
                // The boxes are refilled from o, p, st and et so that the page links built below
                // repeat the same search. The ?? operator turns a missing key into an empty
                // string.
                txtOrder.Text = Request.QueryString["o"] ?? "";
                txtProduct.Text = Request.QueryString["p"] ?? "";
                txtStart.Text = Request.QueryString["st"] ?? "";
                txtEnd.Text = Request.QueryString["et"] ?? "";
                dv = DatabaseProvider.GetInstance().GetOrderStatesAll("").DefaultView;
                utils.BindSelect(ddlOrderStatus, dv, Resources.Resource.SelectAll, "");
                if (string.IsNullOrEmpty(strOrderStatus))
                {
                    // On this path the tab is marked with an inline background image rather than
                    // the selectedArea class. The dropdown item is preselected only for statuses
                    // 0, 3 and 5.
                    divOrderAll.Style.Add("background", " url(images/list/tab-1.gif)");
                    Title = transJsContent("订单管理");
                }
                else if (strOrderStatus == "0")
                {
                    divOrder0.Style.Add("background", " url(images/list/tab-1.gif)");
                    Title = transJsContent("待付款订单");
                    ddlOrderStatus.Items.FindByValue(strOrderStatus).Selected = true;
                }
                else if (strOrderStatus == "3")
                {
                    divOrder3.Style.Add("background", " url(images/list/tab-1.gif)");
                    Title = transJsContent("已发货订单");
                    ddlOrderStatus.Items.FindByValue(strOrderStatus).Selected = true;
                }
                else if (strOrderStatus == "5")
                {
                    divOrder5.Style.Add("background", " url(images/list/tab-1.gif)");
                    Title = transJsContent("完成订单");
                    ddlOrderStatus.Items.FindByValue(strOrderStatus).Selected = true;
                }
            }
            else
            {
                // On the postback path the tab and title follow the dropdown value. Any value
                // other than 0, 3 or 5, including the empty select-all value, falls through to the
                // all-orders tab.
                if (ddlOrderStatus.SelectedValue == "0")
                {
                    divOrder0.Attributes["class"] = "selectedArea";
                    Title = transJsContent(lblPay.Text);
                }
                else if (ddlOrderStatus.SelectedValue == "3")
                {
                    divOrder3.Attributes["class"] = "selectedArea";
                    Title = transJsContent(lblSend.Text);
                }
                else if (ddlOrderStatus.SelectedValue == "5")
                {
                    divOrder5.Attributes["class"] = "selectedArea";
                    Title = transJsContent(lblComfirm.Text);
                }
                else
                {
                    divOrderAll.Attributes["class"] = "selectedArea";
                    Title = transJsContent(lblOrder.Text);
                }
            }            

            int pageSize = 10;
            int count = 0;
            // The count uses the query-string status on the link path and the dropdown value on
            // the postback path, so it matches the tab chosen above.
            if (!string.IsNullOrEmpty(search))
            {
                count = DatabaseProvider.GetInstance().GetSearchOrderCountByUserName(this.LoginID, txtOrder.Text.Trim(), txtProduct.Text.Trim(), strOrderStatus, txtStart.Text.Trim(), txtEnd.Text.Trim());
            }
            else
            {
                count = DatabaseProvider.GetInstance().GetSearchOrderCountByUserName(this.LoginID, txtOrder.Text.Trim(), txtProduct.Text.Trim(), ddlOrderStatus.SelectedValue, txtStart.Text.Trim(), txtEnd.Text.Trim());
            }
            int pageCount = 1;
            if (count > pageSize)
            {
                if (count % pageSize == 0)
                {
                    pageCount = count / pageSize;
                }
                else
                {
                    pageCount = (count / pageSize) + 1;
                }
            }
            List<string> lstUrl = new List<string>();
            // The criteria are URL-encoded so that spaces, & or = in the search text survive the
            // round trip. For example, a product name of a&b becomes a%26b.
            string strCriteria = "&o=" + HttpUtility.UrlEncode(txtOrder.Text.Trim()) + "&p=" + HttpUtility.UrlEncode(txtProduct.Text.Trim()) + "&st=" + HttpUtility.UrlEncode(txtStart.Text.Trim()) + "&et=" + HttpUtility.UrlEncode(txtEnd.Text.Trim());
            for (int i = 0; i < pageCount; i++)
            {
                // Every search link carries s=0. Page_Load only needs s to be non-empty and an
                // integer, so following such a link re-enters InitSearchPage with the search
                // restored.
                if (string.IsNullOrEmpty(strOrderStatus))
                {
                    lstUrl.Add("User_UserOrder_Manage.aspx?s=0&pageIndex=" + Convert.ToString(i + 1) + strCriteria);
                }
                else
                {
                    lstUrl.Add("User_UserOrder_Manage.aspx?s=0&OrderStatus=" + strOrderStatus + "&pageIndex=" + Convert.ToString(i + 1) + strCriteria);
                }
            }
            PageList1.PageLinkList = lstUrl;
            PageList1.RecordCount = count;

            // The same capping as in InitPage applies: a pageIndex beyond pageCount binds the last
            // page.
            int pageIndex = 1;
            if (!string.IsNullOrEmpty(Request.QueryString["pageIndex"]))
            {
                pageIndex = Convert.ToInt32(Request.QueryString["pageIndex"]);
                if (pageIndex > pageCount)
                {
                    pageIndex = pageCount;
                }
            }
            PageList1.PageIndex = pageIndex;
            // The arguments here must match the count call above, so that PageList1's links and
            // record count agree with the rows shown.
            if (!string.IsNullOrEmpty(search))
            {
                BindSearchRepeat(this.LoginID, txtOrder.Text.Trim(), txtProduct.Text.Trim(), strOrderStatus, txtStart.Text.Trim(), txtEnd.Text.Trim(), pageIndex, pageSize);
            }
            else
            {
                BindSearchRepeat(this.LoginID, txtOrder.Text.Trim(), txtProduct.Text.Trim(), ddlOrderStatus.SelectedValue, txtStart.Text.Trim(), txtEnd.Text.Trim(), pageIndex, pageSize);
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="strOrderStatus">订单状态</param>
        private void BindSearchRepeat(string userName, string OrderNme, string ProductName, string strOrderStatus, string StartTime, string EndTime, int pageIndex, int pageSize)
        {
            // Fetches one page of rows matching the criteria and binds it to the repeater, whose
            // rows supply the checkboxes and hidden IDs that Selected reads.
            DataTable dt = DatabaseProvider.GetInstance().GetSearchOrderPageByUserName(userName, OrderNme, ProductName, strOrderStatus, StartTime, EndTime, pageIndex, pageSize);
            rpOrderList.DataSource = dt.DefaultView;
            rpOrderList.DataBind();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="strOrderStatus">订单状态</param>
        private void BindRepeat(string userName, string strOrderStatus, int pageIndex, int pageSize)
        {
            // Fetches one page of the user's orders for the status, where an empty status means
            // all orders, and binds it to the repeater.
            DataTable dt = DatabaseProvider.GetInstance().GetOrderPageByUserName(userName, strOrderStatus, pageIndex, pageSize);
            rpOrderList.DataSource = dt.DefaultView;
            rpOrderList.DataBind();
        }
        #endregion

        #region 类方法
        /// <summary>
        /// 删除
        /// </summary>
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            // Orders rejected by IsOwnOrder are skipped with no message. Orders with StatusID
            // above 0 are collected in strerr, and the rest are deleted. For example, checking A
            // (status 0) and B (status 3) deletes A and reports "B".
            int count = Selected.Count;
            string result = count.ToString();
            string strerr = string.Empty;
            foreach (string id in Selected)
            {
                DataTable dt = DatabaseProvider.GetInstance().GetOrderByNumber(id);
                if (!IsOwnOrder(dt))
                {
                    continue;
                }
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dt.Rows[0]["StatusID"]) > 0)
                    {
                        strerr = strerr + id + ",";
                        continue;
                    }
                }
                DatabaseProvider.GetInstance().DeleteOrderByNumber2(id); 
            }
            // The trailing comma is trimmed before lblNodeleteL's text is appended, so "A,B," is
            // shown as "A,B" followed by the message. The redirect then reloads the list.
            if (!string.IsNullOrEmpty(strerr))
            {
                strerr = strerr.TrimEnd(',');
                strerr = strerr + transJsContent(lblNodeleteL.Text);
                utils.JsAlert(strerr, Request.Url.AbsoluteUri);
            }
            Response.Redirect(Request.Url.AbsoluteUri);
        }
      
        /// <summary>
        /// 获取选中ID
        /// </summary>
        public List<string> Selected
        {
            get
            {
                // The list is rebuilt from the repeater each time it is read. It gives the hidden
                // CheckBoxID value for each checked row and skips rows lacking either control. The
                // handlers read it twice: once for Count and once to loop.
                List<string> list = new List<string>();
                foreach (RepeaterItem item in rpOrderList.Items)
                {
                    CheckBox chk = item.FindControl("chkChoose") as CheckBox;
                    if (chk != null && chk.Checked)
                    {
                        HiddenField hfChoose = item.FindControl("CheckBoxID") as HiddenField;
                        if (hfChoose != null)
                        {
                            string uid = Convert.ToString(hfChoose.Value);
                            list.Add(uid);
                        }
                    }
                }
                return list;
            }
        }
        #endregion        

        protected void PageList1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 查询
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Passing an empty search argument makes InitSearchPage take its criteria from the
            // posted controls rather than the query string.
            InitSearchPage(ddlOrderStatus.SelectedValue, string.Empty);
        }

        /// <summary>
        /// 取消
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Only orders with StatusID exactly 0 are set to "-3". Any other status, including a
            // negative one, is reported with lblNodeleteS's text. Unlike delete, an order that
            // returns no rows is neither changed nor reported.
            int count = Selected.Count;
            string result = count.ToString();
            string strerr = string.Empty;
            foreach (string id in Selected)
            {
                DataTable dt = DatabaseProvider.GetInstance().GetOrderByNumber(id);
                if (!IsOwnOrder(dt))
                {
                    continue;
                }
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dt.Rows[0]["StatusID"]) != 0)
                    {
                         strerr = strerr + id + ",";
                    }
                    else
                    {
                        DatabaseProvider.GetInstance().UpdateOrderStatus(id, "", "-3");
                    }
                }
            }
            if (!string.IsNullOrEmpty(strerr))
            {
                strerr = strerr.TrimEnd(',');
                strerr = strerr + transJsContent(lblNodeleteS.Text);
                utils.JsAlert(strerr, Request.Url.AbsoluteUri);
            }
            Response.Redirect(Request.Url.AbsoluteUri);
        }
    }
}
