/*
 * Answers the request with a bar chart of one month's order amounts instead of an HTML page. The
 * month comes from the Year request value as year-month, or is the current year and month when
 * that value is absent or empty. Each bar sums the order prices of one day and links to the order
 * list for that day, and the Y range is scaled from the Price value returned by GetOrderTime. The
 * chart is serialized and written to a cleared response, which is then ended.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using BrineRio.Control;
using BrineRio.Data;
using OpenFlashChart;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public class Report_Order_Manage : AdminPage, IRequiresSessionState
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DataBinddd();
            }
        }

        public void DataBinddd()
        {
            string nian = Request["Year"];
            string yue = string.Empty;
            string[] str = null;

            // Year carries both parts, split on '-': the first is the year and the second the
            // month.
            if (nian != null && nian.ToString().Length > 0)
            {
                str = nian.Split('-');
                nian = str[0];
                yue = str[1];
            }
            else
            {
                nian = System.DateTime.Now.Year.ToString();
                yue = System.DateTime.Now.Month.ToString();
            }
            OpenFlashChart.OpenFlashChart chart = new OpenFlashChart.OpenFlashChart();
            chart.Title = new Title("订单统计");

            OpenFlashChart.Bar oFarBar = new OpenFlashChart.Bar();
            oFarBar.Colour = "#F7ACAF";
            oFarBar.Alpha = 0.8;
            DataTable dt = DatabaseProvider.GetInstance().GetOrderPriceDate(nian, yue);
            oFarBar.FontSize = 10;
            System.Collections.Generic.List<object> values1 = new System.Collections.Generic.List<object>();

            double price = 0;
            string strtime = null;

            // Bars are built only when the month has order rows; otherwise the chart gets an empty
            // value list.
            if (dt.Rows.Count > 0)
            {
                for (int i = 1; i < 32; i++)
                {
                    DateTime myDate;
                    // Days 1 to 31 are tried in turn, and the loop stops at the first that does
                    // not parse as a date, so a 30-day month yields 30 bars.
                    if (DateTime.TryParse(nian + "-" + yue + "-" + i, out myDate) == false) //检查日期是否存在
                    {
                        break;
                    }
                    //设置统计的价格为0                    
                    price = 0;
                    // Each bar sums PRICE over every row whose DATE falls on this day, compared as
                    // short date strings, so a day with no orders gets a bar of 0.
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        strtime = Convert.ToDateTime(nian + "-" + yue + "-" + i).ToShortDateString();
                        //判断Date是否相等
                        if (Convert.ToDateTime(dt.Rows[j]["DATE"]).ToShortDateString().Equals(strtime))
                            //获取有关信息
                            price += Convert.ToDouble(dt.Rows[j]["PRICE"]);
                    }

                    BarValue value1 = new BarValue(price, 0);

                    // The click target is the current URL with "Report_Order_Manage.aspx?"
                    // replaced by the order list page plus Start and End set to this day, which
                    // keeps the rest of the query string. A URL without that text is left
                    // unchanged.
                    value1.OnClick = Request.Url.ToString().Replace("Report_Order_Manage.aspx?",
                       "Order_Order_Manage.aspx?Start="
                       + Convert.ToDateTime(nian + "-" + yue + "-" + i).ToString("yyy-MM-dd")
                       + "&End="
                       + Convert.ToDateTime(nian + "-" + yue + "-" + i).ToString("yyy-MM-dd")
                       + "&");
                    values1.Add(value1);
                }
            }
            oFarBar.Values = values1;



            chart.AddElement(oFarBar);
            //设置X轴的坐标
            OpenFlashChart.XAxis xaxis = new OpenFlashChart.XAxis();
            // The X labels are fixed at 1 to 31 and line up with the bars by position.
            xaxis.Labels.SetLabels(new string[]
            {
                       "1",
                       "2",
                       "3",
                       "4",
                       "5",
                       "6",
                       "7",
                       "8",
                       "9",
                       "10",
                       "11",
                       "12",
                       "13",
                       "14",
                       "15",
                       "16",
                       "17",
                       "18",
                       "19",
                       "20",
                       "21",
                       "22",
                       "23",
                       "24",
                       "25",
                       "26",
                       "27",
                       "28",
                       "29",
                       "30",
                       "31"
                  });
            chart.X_Axis = xaxis;

            DataTable time = DatabaseProvider.GetInstance().GetOrderTime(nian, yue);
            //设置Y轴的坐标
            chart.Y_Axis.SetRange(0, Convert.ToDouble(Convert.ToDouble(time.Rows[0]["Price"].ToString())) * 4 / 3, Convert.ToInt32(Convert.ToDouble(Convert.ToDouble(time.Rows[0]["Price"].ToString())) * 4 / 3) / 4);
            ////the bar’s tooltip
            oFarBar.Tooltip = "" + nian + "年" + yue + "月#x_label#日销售总额<br>订单总金额：#top#元<br>点击查看详细";
            ///返回字符串
            string s = chart.ToPrettyString();
            // The response is cleared so that only the chart text is sent, caching is turned off
            // so each request fetches current amounts, and Response.End stops page processing so
            // no page markup follows.
            Response.Clear();

            Response.CacheControl = "no-cache";
            Response.Write(s);
            Response.End();
        }

    }
}
