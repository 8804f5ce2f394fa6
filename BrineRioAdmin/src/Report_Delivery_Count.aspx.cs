/*
 * Builds a ranking of delivery methods for display. It loads per-method counts and the overall
 * total from DatabaseProvider, adds a rank column and a share-of-total column to the count table,
 * and binds the table to the grid. Any error goes to the shared error page. The export button only
 * redirects to a separate export page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace BrineRio.Admin
{
    /// <summary>
    /// 快递方式统计
    /// </summary>
    public partial class Report_Delivery_Count : BrineRio.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DataView();   
            }
        }

        private void DataView()
        {
            try
            {
                
                DataTable json =  BrineRio.Data.DatabaseProvider.GetInstance().GetDelivery();
                //快递总量
                DataTable deliverySum = BrineRio.Data.DatabaseProvider.GetInstance().GetDeliverySum();

                // Number is a string column so it can hold formatted text such as "25%"; the loop
                // replaces its default of 12 in every row.
                DataColumn numberColum = new DataColumn();
                numberColum.DataType = System.Type.GetType("System.String");
                numberColum.ColumnName = "Number";
                numberColum.DefaultValue = 12;
                json.Columns.Add(numberColum);

                DataColumn paihangColum = new DataColumn();
                paihangColum.DataType = System.Type.GetType("System.Int32");
                paihangColum.ColumnName = "paihang";
                json.Columns.Add(paihangColum);


                for (int i = 0; i < json.Rows.Count; i++)
                {
                    // Names that are blank or contain only spaces fall back to the Delivery value.
                    if (json.Rows[i]["Name"].ToString().Replace(" ","") == "")
                    {
                        json.Rows[i]["Name"] = json.Rows[i]["Delivery"];
                    }

                    // Rank follows the order in which GetDelivery returns the rows, starting at 1.
                    json.Rows[i]["paihang"] = i + 1;
                    // Share of the total, rounded to two decimals. For example, Num 30 with Sum
                    // 120 gives 0.25, times 100 is 25, shown as "25%". A zero Sum gives Infinity
                    // or NaN text rather than an exception, because this is double division.
                    json.Rows[i]["Number"] = Math.Round((Convert.ToDouble(Convert.ToDouble(json.Rows[i]["Num"].ToString()) / Convert.ToDouble(deliverySum.Rows[0]["Sum"].ToString()))) * 100, 2) + "%";
                }

                GridViewShow.DataSource = json.DefaultView;
                GridViewShow.DataBind();

            }
            catch (Exception ex)
            {
                BrineRio.Common.utils.ShowErrorPage(ex);
            }
        }

        protected void btnOutput_Click(object sender, EventArgs e)
        {
            try
            {
                string ids = this.CheckedIDS.Value;
                // Sends the browser to the export page without adding a query string.
                Response.Redirect("Report_Delivery_Export.aspx");
            }
            catch { }
        }
    }
}
