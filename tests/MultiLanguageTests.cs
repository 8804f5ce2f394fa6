using Xunit;

namespace BrineRio.Tests;

/// <summary>A product name written per language and read back through the MsSqlLang provider (BrineRioDataMsSqlLang), on a site of its own.</summary>
[Collection("multilang")]
public class MultiLanguageTests
{
	[Fact]
	public void ProductNamePerLanguage()
	{
		using var site = new Site();
		_ = site.Installed;
		// the installer writes Dbtype MsSql; the provider is chosen at the first page that asks for it
		var config = Path.Combine(site.Web, "BrineRio.Config");
		File.WriteAllText(config, File.ReadAllText(config).Replace("<Dbtype>MsSql</Dbtype>", "<Dbtype>MsSqlLang</Dbtype>"));
		site.Sql("INSERT INTO Web_LanguageType (LangType, LanguageName, TemplateName, Rate, IsDefault) VALUES ('en', 'English', 'default', 1, 0)");
		var b = site.Admin();
		b.Get("weblogin/Product_Product_Operate.aspx?categoryid=4");
		// one field carries the name of each language, as the multi-language admin posts it
		Assert.Contains("操作成功", b.Post(null, ("__EVENTTARGET", "btnAdd"), ("txtName", "_&&_The_Primary=语言机甲,_&&_The_cn=语言机甲,_&&_The_en=Language Phone A"),
			("txtNumber", "LJ001"), ("txtProductMarketPrice", "20"), ("txtMemberPrice", "10")));
		var id = site.Sql("SELECT ID FROM Web_Product WHERE Number = 'LJ001'")[0];
		Assert.Equal(["语言机甲", "Language Phone A"], site.Sql($"SELECT Name FROM Web_Product_Language WHERE ID = {id} ORDER BY LangType"));
		var v = site.NewBrowser();
		Assert.Contains("<h2>Language Phone A</h2>", v.Get($"product.aspx?id={id}&lang=en"));
		Assert.Contains("Language Phone A", v.Get("list.aspx?id=4"));	// the language stays in the LangType cookie
		Assert.Contains("<h2>语言机甲</h2>", v.Get($"product.aspx?id={id}&lang=cn"));
		b.Get("weblogin/System_Help_Operate.aspx");	// a help title per language keeps its quote as typed
		b.Post("btnSave", ("ddlCategoryID", "1"), ("txtTitle", "_&&_The_Primary=语言帮助,_&&_The_cn=语言帮助,_&&_The_en=O'Neil's help"), ("fckContent", "x"));
		Assert.Equal(["语言帮助", "O'Neil's help"], site.Sql("SELECT Title FROM Web_Help_Language WHERE ID = (SELECT MAX(ID) FROM Web_Help) ORDER BY LangType"));
	}
}
