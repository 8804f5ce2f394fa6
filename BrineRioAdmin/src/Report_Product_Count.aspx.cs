using System;
using System.Web;
using System.Web.UI;
using System.Data;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;
using System.Web.UI.WebControls;
using Resources;

namespace BrineRio.Admin
{
    public partial class Report_Product_Count : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                this.DataView();
            }
        }//Page_Load

        /// <summary>
        /// Handles the Click event of the btnOutput control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnOutput_Click(object sender, EventArgs e)
        {

            try
            {

                string ids = this.CheckedIDS.Value;
                Response.Redirect("Report_Delivery_Export.aspx");
            }
            catch { }
        }


        /// <summary>
        /// 绑定数据
        /// </summary>
        private void DataView()
        {
            try
            {
                // Rows are expected in ranking order; the rank column is just their position.
                System.Data.DataTable dt = DatabaseProvider.GetInstance().GetProduct();
                DataColumn da = new DataColumn();
                da.DataType = System.Type.GetType("System.Int32");
                da.ColumnName = "paihang";
                dt.Columns.Add(da);
                // Rank is row index plus one, so equal totals still receive distinct consecutive
                // ranks.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["paihang"] = i + 1;
                }
                    // Binding the default view keeps the row order the query returned.
                    this.GridViewShow.DataSource = dt.DefaultView; 
                    this.GridViewShow.DataBind();
                }
            catch (Exception ex)
            {
                // A failed query or bind shows the error page rather than an empty grid.
                utils.ShowErrorPage(ex);
            }
        }
    }
}
