using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

[Collection("site")]
public class AdminShellTests(Site site)
{
	/// <summary>A wrong captcha is refused; the right one signs in, goes to the frame and logs the login.</summary>
	[Fact]
	public void AdminSignsIn()
	{
		_ = site.Installed;
		var b = site.NewBrowser();
		b.Get("weblogin/Login.aspx?isdebug=1");
		Assert.Contains("验证码错误", b.Post(null, ("username", Site.AdminName), ("password", Site.AdminPass), ("verifycode", "1234"), ("ImgButton.x", "5"), ("ImgButton.y", "5")));
		b = site.Admin();
		Assert.EndsWith("/weblogin/index.aspx", b.Address.AbsolutePath);
		Assert.NotEmpty(site.Sql("SELECT ID FROM Web_AdminLog WHERE Type = 'Login' AND AdminID = 1"));
	}

	/// <summary>The frame with its menu, whose every entry opens a page, and top bar; a visitor without login is sent back to the login page
	/// and gets nothing of the page, first opened or followed from another (with a referer).</summary>
	[Fact]
	public void BackOfficeFrame()
	{
		var visitor = site.NewBrowser();
		Assert.Contains("window.top.location", visitor.Get("weblogin/Tool_AdminDesktop_Operate.aspx"));
		Assert.DoesNotContain("<form", visitor.Html);
		Assert.DoesNotContain("<form", visitor.Get("weblogin/Tool_AdminDesktop_Operate.aspx"));
		var b = site.Admin();
		Assert.Contains("Tool_AdminDesktop_Operate.aspx", b.Html);
		var top = b.Get("weblogin/top.aspx");
		Assert.Contains(Site.AdminName, top);
		Assert.Contains("BrineRio8.0", top);
		// every menu entry opens a page: no error, no chart data feed
		foreach (Match link in Regex.Matches(b.Get("weblogin/index.aspx"), "href=\"([^\"#]+)\" target=\"main\""))
		{
			var page = b.Get("weblogin/" + link.Groups[1].Value);
			Assert.False(page.Contains("出错了") || page.TrimStart().StartsWith('{'), link.Groups[1].Value);
		}
	}

	/// <summary>Shortcuts chosen on the desktop page appear in the top bar; a password change needs the old one.</summary>
	[Fact]
	public void OwnSettings()
	{
		site.Sql("INSERT INTO Web_Admin (Name, Pass, IsLock, IsDel) VALUES ('keeper', '" + Md5("old123") + "', 0, 0)");
		site.Sql("INSERT INTO Web_AdminRole (AdminID, RoleID) SELECT ID, 1 FROM Web_Admin WHERE Name = 'keeper'");
		var b = site.Admin("keeper", "old123");
		b.Get("weblogin/Tool_AdminDesktop_Operate.aspx");
		b.Post("btnAddSubmit", ("chkPageAdd$0", "on"), ("chkPageAdd$1", "on"));
		Assert.Equal("2", site.Sql("SELECT COUNT(*) FROM Web_AdminDesktop WHERE AdminName = 'keeper'")[0]);
		b.Get("weblogin/Tool_ChangePassword_Manage.aspx");
		Assert.Contains("输入的密码不正确", b.Post("btnOK", ("txtOldPass", "wrong"), ("txtPass01", "new999"), ("txtPass02", "new999")));
		Assert.Contains("欢迎使用后台管理系统", b.Post("btnOK", ("txtOldPass", "old123"), ("txtPass01", "new999"), ("txtPass02", "new999")));	// through the information centre back to show.aspx
		Assert.Equal(Md5("new999"), site.Sql("SELECT Pass FROM Web_Admin WHERE Name = 'keeper'")[0]);
		Assert.EndsWith("/weblogin/index.aspx", site.Admin("keeper", "new999").Address.AbsolutePath);
	}

	static string Md5(string s) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(s)));
}
