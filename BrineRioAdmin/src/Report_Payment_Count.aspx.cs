/*
 * Builds a payment statistics table from per-payment rows and an overall sum and binds it to the
 * grid on first load only. Each row gets a rank column and a percentage-share column before the
 * table is bound. Any error while building the table is passed to utils.ShowErrorPage, and the
 * output button redirects to the export page.
 */
using System;
using System.Data;
using BrineRio.Common;
using BrineRio.Control;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class Report_Payment_Count : AdminPage
    {
        #region Property
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        #endregion

        #region Page_Load
        protected void Page_Load(object sender, System.EventArgs e)
        {

            if (!IsPostBack)
            {
                DataView();
            }
        }

        #endregion

        #region DataView
        private void DataView()
        {
            try
            {
                DataTable data=DatabaseProvider.GetInstance().GetPayment();
                DataTable datas = DatabaseProvider.GetInstance().GetPaymentSum();
                DataColumn dt = new DataColumn();
                dt.DataType = System.Type.GetType("System.String");
                dt.ColumnName = "Number";
                dt.DefaultValue = 12;
                data.Columns.Add(dt);
                DataColumn dt1 = new DataColumn();
                dt1.DataType = System.Type.GetType("System.Int32");
                dt1.ColumnName = "paihang";
                data.Columns.Add(dt1);
                for (int i = 0; i < data.Rows.Count; i++)
                {
                    // Rows whose Name is empty or only spaces show the Payment value instead.
                    if (data.Rows[i]["Name"].ToString().Replace(" ", "") == "")
                    {
                        data.Rows[i]["Name"] = data.Rows[i]["Payment"];
                    }
                    // Rank follows the row order returned by GetPayment, starting at 1.
                    data.Rows[i]["paihang"] = i + 1;
                    // This row's Num as a share of the Sum in the first row of the sum table,
                    // given as a percentage rounded to two places. For example, Num 3 and Sum 8
                    // give 37.5%. A zero Sum gives infinity or NaN text rather than an exception.
                    data.Rows[i]["Number"]=Math.Round(Convert.ToDouble(Convert.ToDouble(data.Rows[i]["Num"].ToString()) / Convert.ToDouble(datas.Rows[0]["Sum"].ToString())) * 100, 2) + "%";
                }
                GridViewShow.DataSource = data.DefaultView;
                GridViewShow.DataBind();
            }
            catch (Exception err)
            {
                utils.ShowErrorPage(err);
            }
        }
        #endregion

        protected void btnOutput_Click(object sender, EventArgs e)
        {
            try
            {
                string str = CheckedIDS.Value;
                Response.Redirect("Report_Payment_Export.aspx");
            }
            catch
            {

            }
        }
    }
}
