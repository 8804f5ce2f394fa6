/*
 * Builds a bar chart of one year's sales totals per month and writes the chart text as the whole
 * response. The year comes from the request. That year's order rows are summed into twelve monthly
 * bars, each linking to the order list for its month. A second query then sets the Y axis range.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using OpenFlashChart;
using BrineRio.Data;
using System.Data;

namespace BrineRio.Admin
{
    public partial class Report_Sale_Date : BrineRio.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                DataBinddd(); //调用函数    
            }

            
        }
        public void DataBinddd()//函数     
        
        {
            
            
            // The year must parse as a year, because it is joined into date strings and converted
            // to an int below.
            string year = Request["Year"];

            OpenFlashChart.OpenFlashChart chart = new OpenFlashChart.OpenFlashChart();

            chart.Title = new Title("销售统计报表");
            OpenFlashChart.Bar dicBar = new OpenFlashChart.Bar();
            System.Random rnd = new System.Random();
            dicBar.Colour = "#F7ACAF";
            dicBar.Alpha = 0.8;

            DataTable tbSale = DatabaseProvider.GetInstance().GetOrderProductPriceDate(year);
            dicBar.FontSize = 10;
            List<object> barList = new List<object>();
            double moninprice = 0;
            string monthin = null;
            // With no rows the bar list stays empty, and the chart is sent with no bars.
            if (tbSale.Rows.Count > 0)
            {
                // There is one pass per month, 1 to 12. Each pass rescans every row and adds the
                // PRICE of rows whose DATE has the same yyyy-MM as that month of the requested
                // year.
                for (int i = 1; i < 13; i++)
                {
                    moninprice = 0;
                    for (int j = 0; j < tbSale.Rows.Count; j++)
                        {

                        monthin= Convert.ToDateTime(year + "-" + i).ToString("yyyy-MM");
                        if (Convert.ToDateTime(tbSale.Rows[j]["DATE"]).ToString("yyyy-MM").Equals(monthin))
                        {
                            moninprice += Convert.ToDouble(tbSale.Rows[j]["PRICE"]);
                        }

                        }

                    OpenFlashChart.BarValue barOne = new OpenFlashChart.BarValue(moninprice, 0);
                    // The link replaces this page and its Year query in the request URL with the
                    // order list page. Start is set to the month's first day and End to its last,
                    // from DateTime.DaysInMonth, so February follows leap years.
                    barOne.OnClick = Request.Url.ToString().Replace("Report_Sale_Date.aspx?Year=" + year + "", "Order_Order_Manage.aspx?Start=" + Convert.ToDateTime(year + "-" + i + "-01").ToString("yyy-MM-dd") + "&End=" + Convert.ToDateTime(year + "-" + i + "-" + DateTime.DaysInMonth(Convert.ToInt32(year), i)).ToString("yyy-MM-dd") + "");
                    barList.Add(barOne);
                }
            }
            dicBar.Values = barList;
            chart.AddElement(dicBar);
            OpenFlashChart.XAxis xAxis = new XAxis();
            // The twelve fixed labels line up in order with the twelve bars added above.
            xAxis.Labels.SetLabels(new string[] { "1月", "2月", "3月", "4月", "5月", "6月", "7月", "8月", "9月", "10月", "11月", "12月" });
            chart.X_Axis = xAxis;
            DataTable tb = DatabaseProvider.GetInstance().GetOrderProductTime(year);
            // The top of the Y axis is the row's Price times 4/3 with a step of a quarter of that,
            // e.g. 900 gives a range of 0 to 1200 in steps of 300. An empty result table or Price
            // leaves the default range.
            if (tb.Rows.Count > 0 && tb.Rows[0]["Price"].ToString().Trim() != "")
            {
                chart.Y_Axis.SetRange(0, Convert.ToDouble(Convert.ToDouble(tb.Rows[0]["Price"].ToString())) * 4.0 / 3.0, Convert.ToInt32(Convert.ToDouble(Convert.ToDouble(tb.Rows[0]["Price"].ToString())) * 4.0 / 3.0) / 4);
            }
            // #x_label# and #top# are left in the text for the chart to fill per bar.
            dicBar.Tooltip = year + "年#x_label#销售总额<br>订单总金额：#top#元<br>点击查看详细";
            string chartString = chart.ToPrettyString();
            // Clearing drops any buffered page markup, and Response.End stops the request, so the
            // chart text is the only output.
            Response.Clear();
            Response.CacheControl = "no-cache";

            Response.Write(chartString);
            Response.End();
        }//DataBinddd

    }

}
