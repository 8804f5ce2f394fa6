/*
 * Sends delivery-method statistics as an HTML table that the browser downloads as an .xls file.
 * Subclasses override Title_ and GetData to export other statistics through the same Page_Load.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using BrineRio.Data;

namespace BrineRio.Admin
{
	/// <summary>
	/// 统计报表的“导出”：把配送方式统计写成 Excel 可打开的表格下载
	/// </summary>
	public class Report_Delivery_Export : BrineRio.Web.UI.AdminPage
	{
		protected virtual string Title_ { get { return "配送方式"; } }
		protected virtual DataTable GetData() { return DatabaseProvider.GetInstance().GetDelivery(); }

		protected void Page_Load(object sender, EventArgs e)
		{
			StringBuilder sb = new StringBuilder("<table border=\"1\"><tr><th>排行</th><th>" + Title_ + "</th><th>订单数</th></tr>");
			DataTable dt = GetData();
			// Rows are numbered from 1 in result order; only the Name and Num columns are read,
			// and Name is HTML-encoded.
			for (int i = 0; i < dt.Rows.Count; i++)
				sb.Append("<tr><td>" + (i + 1) + "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()) + "</td><td>" + dt.Rows[i]["Num"] + "</td></tr>");
			sb.Append("</table>");
			Response.Clear();
			Response.ContentType = "application/ms-excel";
			Response.AppendHeader("Content-Disposition", "attachment;filename=\"Export_Report_" + DateTime.Now.ToString("yyyyMMdd") + ".xls\"");
			Response.Write("<meta charset=\"utf-8\" />" + sb);
			// Response.End stops the page here, so nothing else is written after the table.
			Response.End();
		}
	}
}
