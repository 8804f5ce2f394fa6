namespace BrineRio.Data
{
	/// <summary>
	/// 站点数据接口（BrineRio.Data.MsSql.SiteDataProvider 实现，没有调用方需要的成员）
	/// </summary>
	public interface ISiteDataProvider
	{
	}
}
