namespace BrineRio.Delivery
{
	/// <summary>
	/// 配送方式插件的接口（bin/BrineRio.Delivery.*.dll 中的 BrineRio.Delivery.*.Delivery 类实现）
	/// </summary>
	public interface IDelivery
	{
		/// <summary>按重量、数量、订单总额和配送方式保存的参数（QueryArray）计算运费</summary>
		string GetFreight(string Weight, string Amount, string TotalPrice, string QueryArray);

		/// <summary>参数的格式说明（后台配送地区设置用）</summary>
		string GetQuery();

		/// <summary>配送方式名</summary>
		string Name();

		/// <summary>描述</summary>
		string Description();

		/// <summary>版本</summary>
		string Version();

		/// <summary>作者</summary>
		string Author();
	}
}
