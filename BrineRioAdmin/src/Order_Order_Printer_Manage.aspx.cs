/*
 * Lists express print templates for admins and routes the add, edit and delete actions. After
 * IsLogin runs, the first load binds every template row to the grid. Add and Edit redirect to the
 * operate page, and Edit passes the selected ID from the hidden field in the query string. Delete
 * removes the record, logs it and updates the grid in place.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Config;
using BrineRio.Web.UI;
using BrineRio.Control;

namespace BrineRio.Admin
{
    /// <summary>
    /// 页面功能：系统模板列表
    /// </summary>
    public class Order_Order_Printer_Manage : AdminPage
    {
        protected Label lblAdd;
        protected Label lblSelectAll;
        protected LinkButton btnAdd;
        protected LinkButton btnEdit;
        protected LinkButton btnDel;
        protected BrineRioGridView GridViewShow;
        protected UserControl PageBottom;
        protected HiddenField CheckedIDS;
        protected HiddenField PageIndex;
        protected HiddenField MaxPageIndex;
        protected UserControl Alert;
        protected BrineRio.Control.ActiveControl ActiveControl;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.IsLogin();
            if (!Page.IsPostBack)
            {
                this.BindData();
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void BindData()
        {
            // An empty table simply binds an empty grid; postbacks rely on the grid's kept state
            // rather than binding again.
            DataView dv = DatabaseProvider.GetInstance().GetExpressTemplate().DefaultView;
            this.GridViewShow.DataSource = dv;
            this.GridViewShow.DataBind();
        }

        /// <summary>
        /// 添加按钮点击触发事件
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件参数</param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            HttpContext.Current.Response.Redirect("Order_Order_Printer_Operate.aspx");
        }

        /// <summary>
        /// 编辑按钮点击触发事件
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件参数</param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The ID is appended unchanged, so an empty selection yields "?id=" with no value.
            Response.Redirect("Order_Order_Printer_Operate.aspx?id=" + this.CheckedIDS.Value);
        }

        /// <summary>
        /// 删除按钮点击触发事件
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件参数</param>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string ID = this.CheckedIDS.Value;

            DatabaseProvider.GetInstance().DelExpressTemplate(ID);
            // The log entry holds the same ID string in braces, for example ID={3}.
            this.RecordAdminLog("Del", "ID={" + ID + "}");

            // The grid is updated from its own bound view and rebound, instead of querying the
            // database again through BindData.
            this.GridViewShow.DeleteDataView(ID);
            this.GridViewShow.ReBind();
        }
    }
}
