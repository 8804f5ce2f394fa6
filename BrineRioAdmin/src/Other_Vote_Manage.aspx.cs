/*
 * Lists the votes in a grid for administrators and routes the grid's actions. Adding and editing
 * redirect to Other_Vote_Operate.aspx. Deleting removes the IDs held in CheckedIDS, logs them, and
 * rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;

namespace BrineRio.Admin
{
    public partial class Other_Vote_Manage : BrineRio.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // IsLogin is called on every request, before any binding or button handling.
            this.IsLogin();

            // The grid is bound only on the first load; the delete handler rebinds it itself after
            // removing rows.
            if (!this.IsPostBack)
            {
                BindData();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            DataView dv = DatabaseProvider.GetInstance().GetVote().DefaultView;
            this.GridViewShow.DataSource = dv;
            this.GridViewShow.DataBind();
        }
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Other_Vote_Operate.aspx");
        }
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The CheckedIDS value is passed unchanged as the id query value.
            Response.Redirect("Other_Vote_Operate.aspx?id=" + CheckedIDS.Value);
        }
        protected void btnDel_Click(object sender, EventArgs e)
        {

            string ids = this.CheckedIDS.Value;
            // The ids string goes to DeleteVote as one value, and the same string is written to
            // the admin log as "ID={...}".
            DatabaseProvider.GetInstance().DeleteVote(ids);
            this.RecordAdminLog("Del", "ID={" + ids + "}");
            BindData();
        }

        /// <summary>
        /// 格式化状态
        /// </summary>
        /// <param name="status">状态</param>
        /// <returns>状态信息</returns>
        public string FormartStatus(string status)
        {
            string StatusMessage = string.Empty;
            // Only "0" maps to the Yes text; any other value, including null or empty, maps to No.
            if (status == "0")
            {
                StatusMessage = Resources.Resource.Yes.ToString();
                return StatusMessage;
            }
            else
            {
                StatusMessage = Resources.Resource.No.ToString();
                return StatusMessage;
            }
        }
    }
}
