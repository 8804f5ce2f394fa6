namespace BrineRio.Advertisement
{
	/// <summary>
	/// 广告类型插件的接口（bin/BrineRio.Advertisement.*.dll 中的 BrineRio.Advertisement.*.Advertisement 类实现）
	/// </summary>
	public interface IAdvertisement
	{
		/// <summary>广告类型名（存入 Web_Ads.AdsType）</summary>
		string Name();

		/// <summary>
		/// 输入项说明，格式“图片组数|附加项,附加项”；每组图片有图片、链接、名称三项，
		/// 附加项各一个输入框；后台按它生成名为 query 的输入框
		/// </summary>
		string GetQuery();

		/// <summary>
		/// 生成广告：把广告 HTML 写成脚本 folder/mark.js（模板的 readads 标签载入 Show/mark.js）；
		/// query 是各输入框的值，逗号分隔
		/// </summary>
		void CreateAdvertisement(string width, string height, string folder, string mark, string query);
	}
}
