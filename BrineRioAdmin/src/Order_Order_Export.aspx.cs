/*
 * Streams one order, chosen by the OrderNumber query-string value, to the browser as an HTML table
 * whose response headers mark it as an Excel download. Page_Load stores the number in a field,
 * sets the download headers and calls DataView. DataView reads that field and writes a title
 * table, then a grey header row and one row per returned order record, then a footer with export
 * time and operator. Status, payment, delivery, package and card names are looked up for each row,
 * and each lookup is wrapped so that an exception leaves an empty cell. If Page_Load's work
 * throws, a fail message linking back to the order list is shown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using BrineRio.Common;
using BrineRio.Data;
using BrineRio.Entity;
using BrineRio.Config;
using BrineRio.Control;
using BrineRio.EmailSend;
using System.Web;

namespace BrineRio.Admin
{
    /// <summary>
    /// 页面功能：导出订单
    /// </summary>
    public class Order_Order_Export : BrineRio.Web.UI.AdminPage
    {
        /// <summary>
        /// Set by Page_Load before DataView runs; DataView reads it instead of taking a parameter,
        /// so those two steps must stay in that order.
        /// </summary>
        private string OrderNumber = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The export is built only on the first request; on postback nothing in this method
            // runs.
            if (!IsPostBack)
            {
                try
                {
                    // A request without OrderNumber makes the indexer return null, so ToString
                    // throws and control passes to the catch below.
                    this.OrderNumber = this.Page.Request.QueryString["OrderNumber"].ToString();
                    // Clearing first drops any output already buffered, so the download holds only
                    // what DataView writes.
                    Response.Clear();
                    Response.ContentEncoding = Encoding.UTF8;
                    Response.ContentType = "Application/ms-excel";
                    // The name ends in the current time as yyyyMMddhhmm; hh is the 12-hour clock,
                    // so an export at 14:05 ends in 0205.
                    Response.AppendHeader("Content-Disposition", "attachment;filename=\"Export_Order_" + DateTime.Now.ToString("yyyyMMddhhmm") + ".xls\"");
                    // DataView writes straight into the response, so it has to run after the
                    // headers are set and before Flush.
                    this.DataView();
                    this.Response.Flush();
                    this.Response.Close();
                    // End stops the rest of the page lifecycle after the table has been flushed,
                    // so no page markup is added to the file.
                    this.Response.End();
                }
                catch
                {
                    // Shows the failure page with a return link to Order_Order_Manage.aspx and the
                    // message that there is no valid order to operate on.
                    utils.ShowFail(new string[] { Resources.Resource.ReturnList, "Order_Order_Manage.aspx" }, "没有有效的订单可以操作！");
                }
            }
        }

        private void DataView()
        {
            // If no table or no rows come back, nothing is written, and the download carries only
            // the headers set in Page_Load.
            DataTable dt = DatabaseProvider.GetInstance().GetOrderByNumber(OrderNumber, "");
            if (dt != null && dt.Rows.Count > 0)
            {
                // This borderless table holds only the centred title, spanning 21 columns to match
                // the 21 header cells below.
                this.Response.Write("<table border=\"0\" style=\"text-align:left;font-size:10pt\" cellpadding=\"0\" cellspacing=\"0\">");
                this.Response.Write("<tr height\"50\"><td style=\"text-align:center;font-size:16pt;\" colspan=\"21\">" + "<b>订单列表</b>" + "</td></tr>");
                this.Response.Write("<tr><td colspan=\"21\"></td></tr>");
                this.Response.Write("</table>");
                // The bordered table holds the header row and then the data rows; the header order
                // here must match the order in which the loop writes cells.
                this.Response.Write("<table border=\"1px\" style=\"text-align:left;font-size:10pt\" cellpadding=\"0\" cellspacing=\"0\">");
                this.Response.Write("<tr bgcolor=\"c0c0c0\">");
                this.Response.Write("<td width=\"100\">"+"<b>订单编号</b>"+"</td>");
                this.Response.Write("<td width=\"100\">" + "<b>收货人</b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>性别<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>联系电话<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>手机<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>Email<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>订单状态</b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>支付方式<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>配送方式<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>包装<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>贺卡<b>" + "</td>");
                this.Response.Write("<td >" + "<b>收货地址<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>邮编<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>标志性建筑<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>发票抬头<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>发票税额<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>运费<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>手续费<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>包装费用<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>贺卡费用<b>" + "</td>");
                this.Response.Write("<td width=\"100\">" + "<b>订单总金额<b>" + "</td>");
                this.Response.Write("</tr>");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow d = dt.Rows[i];
                    this.Response.Write("<tr>");
                    this.Response.Write("<td width=\"150\">'{Number}</td>".Replace("{Number}", d["Number"].ToString()));
                    this.Response.Write("<td width=\"150\"> {ReceiveName}</td>".Replace("{ReceiveName}", d["ReceiveName"].ToString()));
                    // ReceiveSex is compared as a string: 1 and 2 get their own labels, and any
                    // other value, including DBNull (which prints as empty), gets the third label.
                    if (d["ReceiveSex"].ToString() == "1")
                        this.Response.Write("<td width=\"150\"> {ReceiveSex}</td>".Replace("{ReceiveSex}","男" ));
                    else if (d["ReceiveSex"].ToString() == "2")
                        this.Response.Write("<td width=\"150\"> {ReceiveSex}</td>".Replace("{ReceiveSex}", "女"));
                    else
                        this.Response.Write("<td width=\"150\"> {ReceiveSex}</td>".Replace("{ReceiveSex}", "保密"));
                    this.Response.Write("<td width=\"150\"> {ReceiveTel}</td>".Replace("{ReceiveTel}", d["ReceiveTel"].ToString()));
                    this.Response.Write("<td width=\"150\"> {ReceiveMobile}</td>".Replace("{ReceiveMobile}", d["ReceiveMobile"].ToString()));
                    this.Response.Write("<td width=\"150\"> {SendEmail}</td>".Replace("{SendEmail}", d["SendEmail"].ToString()));
                    try
                    {
                        // The full status list is fetched again for each order row; the cell takes
                        // the Name of the first entry whose ID matches StatusID, with any arrow
                        // character removed.
                        DataTable dt_orderstatus = DatabaseProvider.GetInstance().GetOrderStatesAll("");
                        foreach (DataRow row in dt_orderstatus.Rows)
                        {
                            if (row["ID"].ToString() == d["StatusID"].ToString())
                            {
                                this.Response.Write("<td> {StatusID}</td>".Replace("{StatusID}", row["Name"].ToString()).Replace("→",""));
                                break;
                            }
                        }
                    }
                    catch
                    {
                        // An exception from the status lookup writes an empty cell instead of
                        // ending the export.
                        this.Response.Write("<td> </td>");
                    }
                    try
                    {
                        // Payment is looked up by name; an empty result makes Rows[0] throw, and
                        // the catch writes an empty cell.
                        DataTable dt_pay = DatabaseProvider.GetInstance().GetPaymentByName(d["Payment"].ToString());
                        this.Response.Write("<td> {Payment}</td>".Replace("{Payment}", dt_pay.Rows[0]["Name"].ToString()));
                    }
                    catch
                    {
                        this.Response.Write("<td> </td>");
                    }
                    try
                    {
                        // The order's Delivery value is matched by DLL name; as with payment, a
                        // missing match falls to an empty cell.
                        DataTable dt_delivery = DatabaseProvider.GetInstance().GetDeliveryByDllName(d["Delivery"].ToString());
                        this.Response.Write("<td> {Delivery}</td>".Replace("{Delivery}", dt_delivery.Rows[0]["Name"].ToString()));
                    }
                    catch
                    {
                        this.Response.Write("<td> </td>");
                    }
                    try
                    {
                        // Convert.ToInt64 throws on DBNull or non-numeric text, and an empty
                        // result throws on Rows[0]; either way the catch writes an empty cell.
                        DataTable dt_package = DatabaseProvider.GetInstance().GetProductPackageSearch(Convert.ToInt64(d["ProductPackageID"]),"");
                        this.Response.Write("<td> {ProductPackageID}</td>".Replace("{ProductPackageID}", dt_package.Rows[0]["Name"].ToString()));
                    }
                    catch
                    {
                        this.Response.Write("<td> </td>");
                    }

                    try
                    {
                        // Same pattern as the package lookup: the card ID is converted to Int64
                        // and the first result row's Name is used.
                        DataTable dt_card = DatabaseProvider.GetInstance().GetGreetingCardSearch(Convert.ToInt64(d["GreetingCardID"]),"");
                        this.Response.Write("<td> {GreetingCardID}</td>".Replace("{GreetingCardID}", dt_card.Rows[0]["Name"].ToString()));
                    }
                    catch
                    {
                        this.Response.Write("<td> </td>");
                    }
                    // The remaining cells are copied straight from the order row via ToString, so
                    // DBNull prints as an empty cell and prices keep their default string form.
                    this.Response.Write("<td > {ReceiveAddress}</td>".Replace("{ReceiveAddress}", d["ReceiveAddress"].ToString()));
                    this.Response.Write("<td> {ReceivePostCode}</td>".Replace("{ReceivePostCode}", d["ReceivePostCode"].ToString()));
                    this.Response.Write("<td> {Building}</td>".Replace("{Building}", d["Building"].ToString()));
                    this.Response.Write("<td> {InvoiceHead}</td>".Replace("{InvoiceHead}", d["InvoiceHead"].ToString()));
                    this.Response.Write("<td> {InvoicePrice}</td>".Replace("{InvoicePrice}", d["InvoicePrice"].ToString()));
                    this.Response.Write("<td> {Fee}</td>".Replace("{Fee}", d["Fee"].ToString()));
                    this.Response.Write("<td> {PaymentPrice}</td>".Replace("{PaymentPrice}", d["PaymentPrice"].ToString()));
                    this.Response.Write("<td> {ProductPackagePrice}</td>".Replace("{ProductPackagePrice}", d["ProductPackagePrice"].ToString()));
                    this.Response.Write("<td> {GreetingCardPrice}</td>".Replace("{GreetingCardPrice}", d["GreetingCardPrice"].ToString()));
                    this.Response.Write("<td>{Price}</td>".Replace("{Price}", d["Price"].ToString()));
                    this.Response.Write("</tr>");
                }
                this.Response.Write("</table>");
                // The footer table follows the data table and carries export time and operator.
                this.Response.Write("<table border=\"0\" style=\"text-align:left;font-size:10pt\" cellpadding=\"0\" cellspacing=\"0\">");
                this.Response.Write("<tr><td colspan=\"20\"></td></tr>");
                this.Response.Write("<tr>");
                // The 16-column blank cell pushes the two label/value pairs to the right, filling
                // 16 + 4 = 20 columns in this row.
                this.Response.Write("<td colspan=\"16\"> </td>");
                this.Response.Write("<td>" + "<b>导出时间：<b>" + "</td>");
              // The export time uses DateTime's default string form for the server's current
              // culture.
              this.Response.Write("<td>{PrintTime}</td>".Replace("{PrintTime}" , DateTime.Now.ToString()));
                this.Response.Write("<td>"+"<b>操作者：<b>"+"</td>");
                // LoginID is inherited from the admin base page and names the operator who ran the
                // export.
                this.Response.Write("<td>{Operator}</td>".Replace("{Operator}", this.LoginID));
                this.Response.Write("</tr>");
                this.Response.Write("</table>");
               
            }
        }
      }
	}
