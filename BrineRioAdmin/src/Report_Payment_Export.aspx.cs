/*
 * Exports payment-method statistics by reusing the delivery export's Page_Load with its own
 * heading and data source.
 */
using System.Data;
using BrineRio.Data;

namespace BrineRio.Admin
{
	/// <summary>
	/// 支付方式统计的导出（写法同 Report_Delivery_Export）
	/// </summary>
	public class Report_Payment_Export : Report_Delivery_Export
	{
		protected override string Title_ { get { return "支付方式"; } }
		protected override DataTable GetData() { return DatabaseProvider.GetInstance().GetPayment(); }
	}
}
