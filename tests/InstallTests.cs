using Xunit;

namespace BrineRio.Tests;

[Collection("site")]
public class InstallTests(Site site)
{
	/// <summary>J1, first steps: the licence, then the environment check reports every folder and config file.</summary>
	[Fact]
	public void EnvironmentCheckReportsEachFolder()
	{
		var b = site.NewBrowser();
		Assert.Contains("许可协议", b.Get("install/index.aspx"));
		b.Post("NextStep");
		var html = b.Post("NextStep_6");
		foreach (var id in new[] { "lbBin", "lbConfig", "lbHtml", "lbImages", "lbTemp", "lbTemplate", "lbUploadFile", "lbInstall", "lbDataBase", "lbWeb", "lbBrineRio" })
			Assert.Matches($"id=\"{id}\"[^>]*>验证通过<", html);
		Assert.Contains("NextStep_2", html);
	}
}
