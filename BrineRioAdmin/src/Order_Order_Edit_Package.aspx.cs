/*
 * Lets an administrator choose a product package for an order that is built across several pages,
 * with the order and its cart carried between steps in cookies. On every request both objects are
 * first restored from cookies. If either one is missing or fails to deserialize, those cookies are
 * dropped and the user is sent back to the manage page. The chosen package ID travels in a hidden
 * field, and the Back and Next buttons write it into the order and save the order cookie again
 * before redirecting.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class Order_Order_Edit_Package : AdminPage
    {
        private string strManagePage = "Order_Order_Manage.aspx";
        private string strPrevPage = "Order_Order_Add_Payment.aspx";
        private string strNextPage = "Order_Order_Add_GreetingCard.aspx";

        private Order src = null;
        private List<Cart> ctl = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, because the button handlers need src for UpdateData.
            GetCache();
            if (!IsPostBack)
            {
                DataView();
            }
        }

        #region 绑定数据
        private void DataView()
        {
            DataTable DT = DatabaseProvider.GetInstance().GetProductPackageSearch(-1, "");
            if ((DT != null) && (DT.Rows.Count > 0))
            {
                GridViewShow.DataSource = DT.DefaultView;
                // Setting PageSize to the row count keeps every package on one grid page, so the
                // checked radio button is never on a page the user cannot see.
                GridViewShow.PageSize = DT.Rows.Count;
                GridViewShow.DataBind();
            }
            // Seeds the hidden field with the stored ID, so pressing Next without touching the
            // grid still passes the empty check.
            CheckedIDS.Value = src.ProductPackageID.ToString().Trim();  /*原先已选*/
        }

        protected void GridViewShow_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                HtmlInputRadioButton RadioBoxID = e.Row.Cells[0].FindControl("RadioBoxID") as HtmlInputRadioButton;
                // The IDs are compared as trimmed strings, so the row matching the order's stored
                // package is checked when the grid is bound.
                if (src.ProductPackageID.ToString().Trim() == RadioBoxID.Value.Trim())
                {
                    RadioBoxID.Checked = true;
                }
            }
        }
        #endregion

        #region 其他过程

        /// <summary>
        /// 获取缓存
        /// </summary>
        private void GetCache()
        {
            try
            {
                src = (Order)utils.Deserialize(Request.Cookies["Order_Order_Add"].Value);
                ctl = (List<Cart>)utils.Deserialize(Request.Cookies["Order_Order_AddCart"].Value);

                if ((src == null) || (ctl == null))
                {
                    this.RetrunManage();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Response.Redirect ends the request with ThreadAbortException. Rethrowing it
                // stops the general catch below from calling RetrunManage a second time.
                throw;
            }
            catch
            {
                this.RetrunManage();
            }
        }

        /// <summary>
        /// 删除缓存并返回管理页面
        /// </summary>
        private void RetrunManage()
        {
            try
            {
                try
                {
                    // Each removal has its own try, so a failure on one cookie does not skip the
                    // other cookie or the redirect.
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
                throw;
            }
            catch (Exception exc)
            {
                utils.ShowErrorPage(exc);
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 查询按 钮
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            DataView();
        }

        /// <summary>
        /// 下一步
        /// </summary>
        protected void btnNextPage_Click(object sender, EventArgs e)
        {
            // An empty hidden field means no package is chosen, and the alert text comes from the
            // AlertInfo field.
            if (CheckedIDS.Value == "")
            {
                utils.JsAlert(AlertInfo.Value);
            }
            else
            {
                this.UpdateData();
                Response.Redirect(strNextPage);
            }
        }

        /// <summary>
        /// 上一步
        /// </summary>
        protected void btnPrevPage_Click(object sender, EventArgs e)
        {
            // Going back also saves the choice, so it is still selected when the user returns to
            // this step.
            this.UpdateData();
            Response.Redirect(strPrevPage);
        }
        #endregion

        #region 更新数据
        /// <summary>
        /// 保存数据
        /// </summary>
        private void UpdateData()
        {
            // Any value that is not an Int32, such as edited or posted text, is stored as 0
            // instead of throwing.
            if (utils.IsInt32(CheckedIDS.Value))
            {
                src.ProductPackageID = Convert.ToInt32(CheckedIDS.Value);
            }
            else
            {
                src.ProductPackageID = 0;
            }
            HttpCookie Cookie = new HttpCookie("Order_Order_Add", utils.Serialize(src));
            Response.SetCookie(Cookie);
        }
        #endregion
    }
}
