using System.Net;
using Xunit;

namespace BrineRio.Tests;

[Collection("site")]
public class StorefrontHomeTests(Site site)
{
	/// <summary>The home page shows the shop, its categories, products and notices from the database.</summary>
	[Fact]
	public void HomeShowsTheShop()
	{
		_ = site.Installed;
		var html = site.NewBrowser().Get("index.aspx");
		foreach (var text in new[] { "我的网店", "数码产品", "华星智能手机 X1", "欢迎光临本店", "当前位置", "name=\"username\"" })
			Assert.Contains(text, html);
	}

	/// <summary>A blocked address sees only the blacklist page.</summary>
	[Fact]
	public void BlockedAddressIsTurnedAway()
	{
		_ = site.Installed;
		site.Sql("INSERT INTO Web_BlackIP (Start, [End], Content) VALUES ('10.9.9.1', '10.9.9.9', '您的IP已被禁止访问本站。')");
		var http = new HttpClient { BaseAddress = new Uri(site.Url) };
		http.DefaultRequestHeaders.Add("X-Forwarded-For", "10.9.9.5");
		Assert.Contains("您的IP已被禁止访问本站", http.GetStringAsync("index.aspx").Result);
		http.DefaultRequestHeaders.Remove("X-Forwarded-For");
		http.DefaultRequestHeaders.Add("X-Forwarded-For", "10.9.8.5");
		Assert.Contains("数码产品", http.GetStringAsync("index.aspx").Result);
	}
}
