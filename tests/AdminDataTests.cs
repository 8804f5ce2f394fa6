using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

/// <summary>Back office: database backup, restore and repair; view mode and cache; static publishing.</summary>
[Collection("site")]
public class AdminDataTests(Site site)
{
	static int Num(string s) => int.Parse(Regex.Match(s, @"^\d+").Value);	// the number a script asks for (Mono may add the page after it)
	static string Click(Browser b, string linkButton, string ids) => b.Post(null, ("__EVENTTARGET", linkButton), ("CheckedIDS", ids));
	string Web(string path) => Path.Combine(site.Web, path);

	static void SetMode(Browser b, string mode)
	{
		b.Get("weblogin/Html_Html_ModeSet.aspx");
		Assert.Contains("设置成功", b.Post("btnConfirm", ("ddlMode", mode), ("txtCacheTime", "0")));
	}

	/// <summary>A backup taken after adding two products, the products deleted, a restore brings them back; repair then adds the keys.</summary>
	[Fact]
	public void BackupRestoreRepair()
	{
		var b = site.Admin();
		foreach (var n in new[] { "A4BK1", "A4BK2" })
			site.Sql($"INSERT INTO Web_Product (Name, Number, MarketPrice, MemberPrice, categoryid, IsOnSale, IsDel, date) VALUES ('备份商品{n}', '{n}', 120, 99, 1, 1, 0, GETDATE())");
		b.Get("weblogin/Data_DataBase_Backup.aspx");
		var files = Regex.Matches(b.Post("btnBackUp"), @">(backup\w+_\d+\.txt)<").Select(m => m.Groups[1].Value).ToList();
		Assert.True(files.Count >= 2 && File.Exists(Web("databak_fa1fb2/" + files[0])));
		b.Get("weblogin/Product_Product_Manage.aspx");
		Click(b, "btnDel", string.Join(",", site.Sql("SELECT ID FROM Web_Product WHERE Number LIKE 'A4BK%'")));
		Assert.Empty(site.Sql("SELECT ID FROM Web_Product WHERE Number LIKE 'A4BK%'"));

		b.Get("weblogin/Data_Database_Restore.aspx");
		Assert.Contains("该备份卷不是卷头，无法恢复", Click(b, "btnRestore", files[^1]));
		Assert.Contains("onload=\"CheckBakFile()\"", Click(b, "btnRestore", files[0]));
		Assert.Equal(files.Count - 1, Num(b.Get("weblogin/Data_Database_Restore.aspx?ChcekBakFile=true&filename=" + files[0])));
		for (var f = files[0]; f != "End";)
		{
			var r = b.Get("weblogin/Data_Database_Restore.aspx?RestoreData=true&filename=" + f).Split("<!DOCTYPE")[0].Split('$');
			Assert.Equal("", r[0]);	// no statement failed
			f = r[1];
		}
		Assert.Equal(2, site.Sql("SELECT Name FROM Web_Product WHERE Number LIKE 'A4BK%'").Count);

		b.Get("weblogin/Data_DataBase_Repair.aspx");
		Assert.Contains("共修复了", b.Post("btnRepair"));
		Assert.Contains("没有检查到错误", b.Post("btnRepair"));
	}

	/// <summary>The view mode (an empty choice is refused by the validator) is saved and the template pages regenerated; cached pages cleared;
	/// in rewrite mode the shop links and answers .html addresses.</summary>
	[Fact]
	public void ViewModeAndCache()
	{
		var b = site.Admin();
		b.Get("weblogin/Html_Html_ModeSet.aspx");
		Assert.Matches("id=\"RequiredFieldValidator1\" style=\"color:Red;\">请选择访问模式", b.Post("btnConfirm", ("ddlMode", "")));
		var before = File.GetLastWriteTimeUtc(Web("temp/default/about.aspx"));
		try
		{
			SetMode(b, "html");
			Assert.Contains("<ViewMode>html</ViewMode>", File.ReadAllText(Web("BrineRio.Config")));
			Assert.True(File.GetLastWriteTimeUtc(Web("temp/default/about.aspx")) > before);
			Assert.Matches(@"<td>\w+\.html</td>", b.Get("weblogin/Html_Html_ClearCache.aspx"));
			before = File.GetLastWriteTimeUtc(Web("temp/default/about.aspx"));
			Assert.Contains("生成成功", Click(b, "btnDel", "about.html,contact.html"));
			Assert.True(File.GetLastWriteTimeUtc(Web("temp/default/about.aspx")) > before);

			SetMode(b, "rewrite");
			var id = site.Sql("SELECT MIN(ID) FROM Web_Product")[0];
			var shop = site.NewBrowser();
			Assert.Contains($"\"/product/product-{id}.html\"", shop.Get(""));
			Assert.Contains(site.Sql($"SELECT Name FROM Web_Product WHERE ID = {id}")[0], shop.Get($"product/product-{id}.html"));
			Assert.Contains("/list/list-1.html?sort=price\"", shop.Get("list/list-1.html"));
		}
		finally { SetMode(b, "aspx"); }
	}

	/// <summary>In html mode one-key publishing writes the static pages (home page copied to the root), which open;
	/// chosen pages are published alone, and the queue from the publishing test page; outside html mode the publish page warns.</summary>
	[Fact]
	public void StaticPublishing()
	{
		var b = site.Admin();
		Assert.Contains("站点模式必须为静态HTML模式才能发布", b.Get("weblogin/Html_Html_Public.aspx"));
		try
		{
			SetMode(b, "html");
			const string page = "weblogin/Html_Html_OneKeyPublic.aspx";
			b.Get(page);
			Assert.True(Num(b.Get(page + "?Count=true")) > 20);
			b.Get(page + "?Start=true");
			for (int last = -1, same = 0, n; same < 5; last = n, Thread.Sleep(1000))
				same = (n = Num(b.Get(page + "?StartCount=true"))) == last ? same + 1 : 0;
			Assert.Equal("0", site.Sql("SELECT COUNT(*) FROM web_html WHERE isover = 0 AND Name IN ('List', 'ArticleList')")[0]);
			foreach (var (file, table) in new[] { ("list/list-1", "Web_Category"), ("articlelist/articlelist-1", "Web_ArticleCategory") })
				Assert.Contains(site.Sql($"SELECT Name FROM {table} WHERE ID = 1")[0], site.NewBrowser().Get($"html/{file}.html"));
			var id = site.Sql("SELECT MIN(ID) FROM Web_Product")[0];
			Assert.Contains($"html/product/product-{id}.html", site.NewBrowser().Get(""));
			Assert.Contains(site.Sql($"SELECT Name FROM Web_Product WHERE ID = {id}")[0], site.NewBrowser().Get($"html/product/product-{id}.html"));

			b.Get("weblogin/System_Html_Operate.aspx");
			Assert.Contains("总共要发布", b.Post("CreateBtn"));
			b.Post("CancelBtn");	// publishes what is left in the queue, from the shop's own address

			File.Delete(Web("html/helpindex.html"));
			b.Get("weblogin/Html_Html_Public.aspx");
			Assert.Contains("ModulePublicData()", b.Post("btnPublicIndex", ("lbPubList", "index"), ("lbPubList", "helpindex")));
			Assert.Equal(2, Num(b.PostTo("Html_Html_OneKeyPublic.aspx?module2=true", ("Action", "index"), ("CategoryID", "index,helpindex"))));
			b.Get(page + "?StartModulePublic=true&action=index");
			Assert.True(File.Exists(Web("html/helpindex.html")));
		}
		finally { SetMode(b, "aspx"); }
		Assert.False(File.Exists(Web("index.html")));
	}
}
