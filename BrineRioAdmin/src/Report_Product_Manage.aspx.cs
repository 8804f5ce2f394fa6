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
    public partial class Report_Product_Manage : BrineRio.Web.UI.AdminPage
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
                // Rows arrive already sorted by units sold; the rank column below relies on that
                // order, so re-sorting before the loop would misnumber it.
                System.Data.DataTable dt = DatabaseProvider.GetInstance().GetProductNum();
                DataColumn dm = new DataColumn();
                dm.DataType = System.Type.GetType("System.String");
                dm.ColumnName = "baifenbi";
                // This default is overwritten for every row in the loop, so it never reaches the
                // grid.
                dm.DefaultValue = 12;
                dt.Columns.Add(dm);

                DataColumn da = new DataColumn();
                da.DataType = System.Type.GetType("System.Int32");
                da.ColumnName = "paihang";
                dt.Columns.Add(da);

                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // Rank is position plus one, so ties get different ranks rather than sharing
                    // one.
                    dt.Rows[i]["paihang"] = i+1;
                    // A null or blank order total is treated as zero and shown as 0%, which also
                    // keeps the division below from running on an empty value.
                    if (dt.Rows[i]["HitCount"].ToString().Replace(" ", "") == "")
                    {
                        dt.Rows[i]["HitCount"] = "0";
                        dt.Rows[i]["baifenbi"] = "0%";
                    }
                    else
                    {
                        // Share of the product's orders, rounded to two places: Num 3 with
                        // HitCount 8 gives 37.5%. A HitCount of "0" here divides to Infinity or
                        // NaN rather than throwing.
                        dt.Rows[i]["baifenbi"] = Math.Round((Convert.ToDouble(Convert.ToDouble(dt.Rows[i]["Num"].ToString()) / Convert.ToDouble(dt.Rows[i]["HitCount"].ToString())))* 100,2) + "%";

                    }
                } this.GridViewShow.DataSource = dt.DefaultView; this.GridViewShow.DataBind();
            }
            catch (Exception ex)
            {
                // Any failure, including a bad number in Num or HitCount, sends the user to the
                // error page instead of a partial grid.
                utils.ShowErrorPage(ex);
            }
        }
    }
}
