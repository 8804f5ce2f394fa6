/*
 * Checks the installer run by the shared site fixture: each step's page, then the lock file, the
 * single admin account, the example products and the database address written to Web.config.
 */
using Xunit;

namespace BrineRio.Tests;

[Collection("site")]
public class InstallTests(Site site)
{
	/// <summary>Licence, environment check, database test (a wrong port fails), example data, admin, lock file.</summary>
	[Fact]
	public void InstallerCreatesTheShop()
	{
		var p = site.Installed;
		Assert.Contains("许可协议", p[0]);
		foreach (var id in new[] { "lbBin", "lbConfig", "lbHtml", "lbImages", "lbTemp", "lbTemplate", "lbUploadFile", "lbInstall", "lbDataBase", "lbWeb", "lbBrineRio" })
			Assert.Matches($"id=\"{id}\"[^>]*>验证通过<", p[2]);
		Assert.Contains("txtAdminName", p[3] + p[6]);
		// Page 4 is the connection test against a freshly freed port with nothing listening; page
		// 5 is the test against the site's own SQL port.
		Assert.Contains("连接失败", p[4]);
		Assert.Contains("连接成功", p[5]);
		Assert.Contains("请输入管理员名", p[6]);
		Assert.Contains("安装成功", p[8]);
		Assert.True(File.Exists(Path.Combine(site.Web, "install", "install.lock")));
		Assert.Equal(new[] { Site.AdminName }, site.Sql("SELECT Name FROM Web_Admin"));
		Assert.True(int.Parse(site.Sql("SELECT COUNT(*) FROM Web_Product")[0]) > 1);
		Assert.Contains(site.Database, File.ReadAllText(Path.Combine(site.Web, "Web.config")));
	}
}
