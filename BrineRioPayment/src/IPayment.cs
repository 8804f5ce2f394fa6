namespace BrineRio.Payment
{
	/// <summary>
	/// 支付方式插件的接口（bin/BrineRio.Payment.*.dll 中的 BrineRio.Payment.*.Payment 类实现）
	/// </summary>
	public interface IPayment
	{
		/// <summary>支付表单的 HTML；QueryArray 是按 GetQuery() 的各项保存的逗号分隔设置</summary>
		string GetPayStr(string OrderName, string TotalPrice, string QueryArray);

		/// <summary>设置项的名称，逗号分隔</summary>
		string GetQuery();

		/// <summary>支付方式名</summary>
		string Name();

		/// <summary>说明</summary>
		string Description();

		/// <summary>安装时存入数据库的默认说明</summary>
		string DefaultDescription();

		/// <summary>版本</summary>
		string Version();

		/// <summary>作者</summary>
		string Author();
	}
}
