/*
 * Lists all delivery records in a grid and sends add and edit actions to
 * Order_Order_Dly_Operate.aspx, where the edit address carries the checked IDs as its id. Deleting
 * removes the checked IDs in the database and logs the action. The grid then drops those same IDs
 * from its own data and rebinds, without querying the list again.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BrineRio.Data;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    /// <summary>
    /// 物流管理
    /// </summary>
    public partial class Order_Order_Dly_Manage : AdminPage
    {
        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any data is bound or changed.
            IsLogin();

            if (!IsPostBack)
            {
                // Only the first request queries the table; postbacks rely on the grid keeping its
                // rows.
                BindData();
            }
        }
        #endregion

        #region BindData
        /// <summary>
        /// 绑定列表数据
        /// </summary>
        private void BindData()
        {
            DataView dt = DatabaseProvider.GetInstance().GetDlyAll().DefaultView;

            GridViewShow.DataSource = dt;
            GridViewShow.DataBind();
        }
        #endregion

        #region btnAdd_Click
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("Order_Order_Dly_Operate.aspx");
        }
        #endregion

        #region btnEdit_Click
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            Response.Redirect("Order_Order_Dly_Operate.aspx?id=" + CheckedIDS.Value);
        }
        #endregion

        #region btnDel_Click
        protected void btnDel_Click(object sender, EventArgs e)
        {
            string DlyID = CheckedIDS.Value;

            DatabaseProvider.GetInstance().DeleteDly(DlyID);

            RecordAdminLog("Del", "ID={" + DlyID + "}");

            GridViewShow.DeleteDataView(DlyID);
            GridViewShow.ReBind();
        }
        #endregion
    }
}
