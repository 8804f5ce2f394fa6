/*
 * Builds a one-page sales summary comparing member and non-member orders, then lets the admin
 * download the rendered table as an Excel file. BindData pulls each figure from the data provider
 * as a string and turns empty results into "0" through IsNullStr. It computes ratios with float
 * arithmetic rounded to two places and guards each division by comparing the divisor string with
 * "0". The export handler recomputes nothing; it writes back HTML that the page posted in the
 * hfTableContent hidden field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Common;
using BrineRio.Web.UI;

namespace BrineRio.Admin
{
    public partial class Report_Member_Count : AdminPage
    {

        #region PageLoad
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }
        }
        #endregion
        #region DataViwe
        private void BindData()
        {
            string strTotalMember = IsNullStr(DatabaseProvider.GetInstance().GetUserCount());
            string strOrderMember = IsNullStr(DatabaseProvider.GetInstance().GetOrderUserCount());
            // The "0" argument feeds the member labels here, and "1" feeds the non-member labels
            // further down.
            string strTotalOrder = IsNullStr(DatabaseProvider.GetInstance().GetOrderCount("0"));
            string strTotalPrice = IsNullStr(DatabaseProvider.GetInstance().CountOrderMoney("0"));
            // The guard matches only the exact string "0". For example, 40 ordering members out of
            // 200 gives 40/200*100 = 20, shown as "20%".
            string strMemberBuyRate = strTotalMember=="0"?"0":Math.Round(float.Parse(strOrderMember) / float.Parse(strTotalMember) * 100,2) + "%";
            this.lblTotalMember.Text = strTotalMember;
            this.lblTotalOrder.Text = strTotalOrder;
            this.lblOrderMember.Text = strOrderMember;
            this.lblMemberBuyRate.Text = strMemberBuyRate;
            lblTotalMoney.Text = strTotalPrice;
            // These are per-member averages: 300 orders over 200 members gives 1.5 orders each.
            lblOrderRate.Text = strTotalMember == "0" ? "0" : Math.Round(float.Parse(strTotalOrder) / float.Parse(strTotalMember), 2).ToString();
            lblMoneyRate.Text = strTotalMember == "0" ? "0" : Math.Round(float.Parse(strTotalPrice) / float.Parse(strTotalMember), 2).ToString();


            string strNonOrderPrice = IsNullStr(DatabaseProvider.GetInstance().CountOrderMoney("1"));
            string strNonOrder = IsNullStr(DatabaseProvider.GetInstance().GetOrderCount("1"));
            lblNonMember.Text = strNonOrderPrice;
            lblNonOrder.Text = strNonOrder;
            // This is the average spend per non-member order: 900 over 30 orders gives 30.
            lblNonMoneyRate.Text = strNonOrder=="0"?"0":Math.Round(float.Parse(strNonOrderPrice) / float.Parse(strNonOrder), 2).ToString();



            // long.Parse needs both order counts to be whole numbers; any other text throws a
            // FormatException.
            string strTotalOrders = (long.Parse(strTotalOrder) + long.Parse(strNonOrder)).ToString();
            string strTotalPrices = (float.Parse(strTotalPrice) + float.Parse(strNonOrderPrice)).ToString();

            lblTotalOrders.Text = strTotalOrders;
            lblTotalPrice.Text = strTotalPrices;
            // These are each side's share of the combined orders: 30 member orders out of 40 gives
            // "75%".
            lblMemberPercent.Text = strTotalOrders == "0" ? "0" : Math.Round(float.Parse(strTotalOrder) / float.Parse(strTotalOrders) * 100, 2) + "%";
            lblNonMemberPercent.Text = strTotalOrders == "0" ? "0" : Math.Round(float.Parse(strNonOrder) / float.Parse(strTotalOrders) * 100, 2) + "%";
            // strTotalPrices comes from float.ToString, so a zero total prints as "0" and the
            // guard catches it.
            lblMemberMoneyPercent.Text = strTotalPrices == "0" ? "0" : Math.Round(float.Parse(strTotalPrice) / float.Parse(strTotalPrices) * 100, 2) + "%";
            lblNonMemberMoneyPercent.Text = strTotalPrices == "0" ? "0" : Math.Round(float.Parse(strNonOrderPrice) / float.Parse(strTotalPrices) * 100, 2) + "%";

            // The time and login id stamp the report so the exported file carries them.
            lblExprotTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            lblUser.Text = base.LoginID;


        }
        #endregion
        protected void btnExportExcel_Click(object sender, EventArgs e)
        {
            // Clearing drops markup already buffered, so the download holds only the posted table.
            Response.Clear();
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
            Response.ContentType = "Application/ms-excel";
            Response.AppendHeader("Content-Disposition", "attachment;filename=\"Export_MemberReport_" + DateTime.Now.ToString("yyyyMMdd") + ".xls\"");
            // Replace is case-sensitive, so only these exact uppercase spellings in the posted
            // markup are rewritten; elements hidden with DISPLAY: none become visible in the file.
            string tableExport = this.hfTableContent.Value.Replace("WIDTH: 25%", "width: 160px");

            tableExport = tableExport.Replace("DISPLAY: none", "");
            Response.Write(tableExport);
            Response.Flush();
            Response.Close();
            // Ending the response stops the normal page markup from being appended after the
            // table.
            Response.End();
        }
        private string IsNullStr(string str)
        {
            // Only an empty string maps to "0"; a null passes through unchanged.
            str = str == "" ? "0" : str;
            return str;
        }
    }
}
