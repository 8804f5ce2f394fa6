/*
 * Handles the step of the cookie-backed add-order flow where the admin chooses who the order is
 * for: a registered user found by name search, or a guest with a typed name. Page_Load first
 * checks the raw form field _OP. When it equals "btnSearch", the request is answered with an HTML
 * fragment of matching users and ended without reading the cookies. Every other request loads the
 * order and cart through GetCache, and is redirected to the manage page if either is missing. On
 * first load the radio buttons and text boxes are filled from the stored order. btnNext_Click
 * writes UserName and SendName back into the order cookie and redirects to the next step.
 */
using System;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Control;
using BrineRio.Entity;
using System.Web;
using BrineRio.Web.UI;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using Resources;
//
namespace BrineRio.Admin
{
	/// <summary>
	/// Order_Order_Add_User算侧
	/// </summary>
	public partial class Order_Order_Add_User : AdminPage
	{
        /// <summary>
        /// Order deserialized from the order cookie; null until GetCache succeeds, and read by
        /// BindData and btnNext_Click.
        /// </summary>
        private Order src = null;
        /// <summary>
        /// Cart deserialized from the cart cookie; only its presence is checked.
        /// </summary>
        private List<Cart> ctl = null;
        /// <summary>
        /// Page_Load事件
        /// </summary>
		protected void Page_Load(object sender, EventArgs e)
        {
            string optype = "";
            // When _OP is absent, Request.Form yields null and ToString throws; the catch turns
            // that into an empty operation.
            try { optype = Request.Form["_OP"].ToString(); }
            catch { optype = ""; }
            if (optype == "btnSearch")
            {
                // Clears the hidden selection before answering the search.
                this.CheckedIDS.Value = "";
                // The whole posted form is passed so the search can read its _User field.
                btnSearch_Click(Request.Form);
                // Returns before GetCache, so a search request needs no order cookie; the search
                // itself ends the response.
                return;
            }
            GetCache();
            if (!this.IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            // A non-empty stored UserName selects registered mode: SendName is shown in txtUser
            // and UserName is kept in CheckedIDS.
            if (utils.IsNull(src.UserName).Length > 0)
            {
                rboUser.Checked = true;
                txtUser.Text = src.SendName;
                CheckedIDS.Value = src.UserName;
            }
            else
            {
                // Otherwise guest mode is shown, with the stored send name in txtGuest.
                rboGuest.Checked = true;
                txtGuest.Text = utils.IsNull(src.SendName);
                CheckedIDS.Value = utils.IsNull(src.UserName);
            }
        }

        /// <summary>
        /// 获取缓存数据
        /// </summary>
        private void GetCache()
        {
            try
            {
                // A missing cookie makes .Value throw, which the general catch turns into a
                // redirect to the manage page.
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
                // Lets the abort thrown by the redirect pass instead of being caught and
                // redirected again.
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
                    // Each removal only affects cookies queued on this response, and a failure is
                    // ignored so the redirect still happens.
                    Response.Cookies.Remove(Resources.Resource.OrderCookieAdd);
                }
                catch { }
                try
                {
                    Response.Cookies.Remove(Resources.Resource.OrderCookieAddCart);
                }
                catch { }
                Response.Redirect(Resources.PageFlow.Order_Order_Add_User_ManagePage);
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception err)
            {
                utils.ShowErrorPage(err);
            }
        }

        /// <summary>
        /// btnNext_Click事件
        /// </summary>
        protected void btnNext_Click(object sender, EventArgs e)
        {
            // CheckedIDS holds the chosen user name; any non-blank value takes the registered-user
            // path.
            string ids = CheckedIDS.Value.Trim();
            //注册用户
            if (ids.Length > 0)
            {
                // If no user matches the name, nothing is saved and no redirect occurs, so the
                // same page renders again.
                DataTable dtUser = DatabaseProvider.GetInstance().GetUserByName(ids);
                if (dtUser.Rows.Count > 0)
                {
                    DataRow Row = dtUser.Rows[0];
                    //
                    src.UserName = Row["Name"].ToString();
                    // The order keeps the account name as UserName and the user's TrueName as the
                    // sender name.
                    src.SendName = Row["TrueName"].ToString();
                    //
                    HttpCookie cookie = new HttpCookie(Resources.Resource.OrderCookieAdd, utils.Serialize(src));
                    base.Response.SetCookie(cookie);
                    // Redirects only after the cookie is set, so the next step reads the updated
                    // order.
                    Response.Redirect(Resources.PageFlow.Order_Order_Add_User_NextPage);
                }
            }
            else//非注册用户
            {
                // The guest path clears UserName; a blank guest name is replaced by the NonameUser
                // resource text.
                src.UserName = "";
                src.SendName =  (txtGuest.Text.Trim() == "" ? Resources.Resource.NonameUser : txtGuest.Text.Trim());
                    HttpCookie cookie = new HttpCookie(Resources.Resource.OrderCookieAdd, utils.Serialize(src));
                    base.Response.SetCookie(cookie);
                    Response.Redirect(Resources.PageFlow.Order_Order_Add_User_NextPage);
            }
        }
        /// <summary>
        /// btnSearch_Click事件
        /// </summary>
        protected void btnSearch_Click(NameValueCollection from)
        {
            string result = "";
            // Table wrapper whose {TRs} placeholder receives the header row followed by all data
            // rows.
            string fromString = "\n<Table class=\"datalist\" cellpadding=\"0\" cellspacing=\"0\" Width=\"98%\">\n{TRs}\n</Table>\n";
            string finalRow = "";
            //头
            string headRow = Resources.Resource.OrderUserHeadRow;
            //数据行
            string dataRow = Resources.Resource.OrderUserDataRow;
            string finalDataRow = "";
            try
            {
                // A missing _User field gives the UserIsNotExits message; a present but blank
                // value is still searched, as an empty string.
                string searchUserName = from["_User"] == null ? null : from["_User"].Trim();
                if (searchUserName != null)
                {
                    //查询
                    try
                    {
                        DataTable dtSource = DatabaseProvider.GetInstance().GetUserSearch(searchUserName, "");
                        if (dtSource != null && dtSource.Rows.Count > 0)
                        {
                            finalRow = "";
                            //行
                            foreach (DataRow Row in dtSource.Rows)
                            {
                                //替换数据行
                                finalDataRow = dataRow;
                                // For each column, every "{ColumnName}" in the row template is
                                // replaced with the HTML-encoded cell value, e.g. a Name of "a<b"
                                // becomes "a&lt;b"; placeholders with no matching column stay as
                                // literal text.
                                foreach (DataColumn Column in dtSource.Columns)
                                {
                                    //替换对应项
                                    string columnName = Column.ColumnName;
                                    finalDataRow = finalDataRow.Replace( "{" + Column.ColumnName + "}", HttpUtility.HtmlEncode(Row[columnName].ToString()));
                                }
                                // Rows are appended in the order the search returned them.
                                finalRow += finalDataRow;
                            }
                            //替换表头
                            result = fromString.Replace("{TRs}", headRow + finalRow);
                        }
                        else
                        {
                            // A null or empty result gives the NoUserInfomation message instead of
                            // a table.
                            result = Resources.Resource.NoUserInfomation;
                        }
                    }
                    catch (Exception err)
                    {
                        // Passes the error to the outer catch, which shows its message instead of
                        // a table.
                        throw err;
                    }
                }
                else
                {
                    result = Resources.Resource.UserIsNotExits;
                }
            }
            catch (Exception err)
            {
                // The error text is HTML-encoded before being written into the fragment.
                result = HttpUtility.HtmlEncode(err.Message);
            }
            Response.Write("<div>" + result + "</div>");
            // Ending the response keeps the normal page markup from following the fragment, so the
            // caller receives only the div.
            Response.End();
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
