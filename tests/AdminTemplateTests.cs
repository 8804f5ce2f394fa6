using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

/// <summary>Back office: template packages, page files, CSS, include labels, label dialogs, label styles, template pictures.</summary>
[Collection("site")]
public class AdminTemplateTests(Site site)
{
	Browser Page(string page) { var b = site.Admin(); b.Get("weblogin/" + page); return b; }
	string Q(string sql) => site.Sql(sql).FirstOrDefault();
	string Tpl(string path) => Path.Combine(site.Web, "template", "default", path);
	static string Click(Browser b, string linkButton, params (string, string)[] values) => b.Post(null, [("__EVENTTARGET", linkButton), .. values]);

	/// <summary>Loads the default template again: every page file is converted into temp/default/*.aspx.</summary>
	void Reload(Browser b)
	{
		b.Get("weblogin/Template_Template_Manage.aspx");
		Assert.Contains("模板加载成功", Click(b, "btnLoad", ("CheckedIDS", Q("SELECT ID FROM web_template WHERE Path = 'default'"))));
	}

	/// <summary>A custom page file template/default/page/name.html holding content, added through the page editor.</summary>
	void AddPage(Browser b, string name, string content)
	{
		b.Get("weblogin/Template_Page_Operate.aspx?path=default&name=x");
		Assert.Contains("操作成功", Click(b, "btnAdd", ("PageType", "1"), ("txtTitle", name), ("fckcontent", "<html><body>" + content + "</body></html>")));
	}

	/// <summary>A second template folder is registered, loaded (BrineRio.Config, temp/&lt;tpl&gt;), zipped and deleted.</summary>
	[Fact]
	public void TemplatePackages()
	{
		var b = Page("Template_Template_Operate.aspx");
		Assert.Contains("请输入模板名称和文件夹", b.Post("btnAdd", ("txtName", "")));
		Site.Sh($"cp -a '{Tpl("")}' '{Path.Combine(site.Web, "template", "a8second")}'");
		b.Post("btnAdd", ("txtName", "第二套模板"), ("txtPath", "a8second"), ("txtAuthor", "A8"), ("txtVersion", "1.0"));
		var id = Q("SELECT ID FROM web_template WHERE Path = 'a8second'");
		b.Get("weblogin/Template_Template_Manage.aspx");
		Assert.Contains("第二套模板", b.Html);
		Click(b, "btnLoad", ("CheckedIDS", id));
		Assert.Contains("<TemplatePath>a8second</TemplatePath>", File.ReadAllText(Path.Combine(site.Web, "BrineRio.Config")));
		Assert.Equal("1", Q($"SELECT IsAct FROM web_template WHERE ID = {id}"));
		Assert.Contains("公告", site.NewBrowser().Get("temp/a8second/index.aspx"));
		b.Get("weblogin/Template_Template_Manage.aspx");
		site.Sql("INSERT INTO Web_Ads (Name, Mark, Remark, AdsType, QueryArray, TemplatePath) VALUES ('A8 O''Neil', 'a8ad', 'it''s new', '文字', 'x,http://example.com/', 'a8second')");
		Assert.Contains("下载模板包", Click(b, "LinkButton2", ("CheckedIDS", id)));
		Assert.True(new FileInfo(Path.Combine(site.Web, "temp", "a8second.zip")).Length > 1000);
		Assert.Equal("A8 O'Neil", Q("SELECT " + File.ReadAllText(Path.Combine(site.Web, "template", "a8second", "adssql.sql"))));	// the package's ad record reads back as SQL values
		Reload(b);
		Assert.Contains("<TemplatePath>default</TemplatePath>", File.ReadAllText(Path.Combine(site.Web, "BrineRio.Config")));
		b.Get("weblogin/Template_Template_Manage.aspx");
		Click(b, "btnDel", ("CheckedIDS", id));
		Assert.Empty(site.Sql("SELECT ID FROM web_template WHERE Path = 'a8second'"));
	}

	/// <summary>A custom page file is added, shows on the shop after a reload, is edited, listed and deleted.</summary>
	[Fact]
	public void PageFiles()
	{
		var b = site.Admin();
		b.Get("weblogin/Template_Page_Operate.aspx?path=default&name=x");
		Assert.Contains("自定义页面名称不能为空", Click(b, "btnAdd", ("PageType", "1"), ("txtTitle", ""), ("fckcontent", "x")));
		AddPage(b, "a8p65", "<p>页面六五</p>");
		Reload(b);
		Assert.Contains("页面六五", site.NewBrowser().Get("a8p65.aspx"));
		b.Get("weblogin/Template_Page_Manage.aspx");
		Assert.Contains("自定义页面 (a8p65)", b.Post("btnSearch", ("txtName", "a8p65")));
		Click(b, "btnEdit", ("CheckedIDS", "a8p65"));
		Click(b, "btnEdit", ("fckcontent", "<html><body><p>页面六五改</p></body></html>"));
		Reload(b);
		Assert.Contains("页面六五改", site.NewBrowser().Get("a8p65.aspx"));
		b.Get("weblogin/Template_Page_Manage.aspx");
		Click(b, "btnDel", ("CheckedIDS", "a8p65"));
		Assert.False(File.Exists(Tpl("page/a8p65.html")));
	}

	/// <summary>A CSS file is added, edited (served under template/default/css) and deleted.</summary>
	[Fact]
	public void CssFiles()
	{
		var b = Page("Template_Css_Manage.aspx");
		Click(b, "btnAdd");
		Assert.Contains("请输入文件名", b.Html);
		b.Post("btnAdd", ("txtTitle", "a8c66"), ("fckcontent", "body{color:#111111}"));
		b.Get("weblogin/Template_Css_Manage.aspx");
		Assert.Contains("a8c66", b.Html);
		Click(b, "btnEdit", ("CheckedIDS", "a8c66"));
		b.Post("btnEdit", ("fckcontent", "body{color:#666666}"));
		Assert.Equal("body{color:#666666}", site.NewBrowser().Get("template/default/css/a8c66.css"));
		b.Get("weblogin/Template_Css_Manage.aspx");
		Click(b, "btnDel", ("CheckedIDS", "a8c66"));
		Assert.False(File.Exists(Tpl("css/a8c66.css")));
	}

	/// <summary>A label category and an include label in it (added or renamed onto an existing name: refused, renamed onto a new one: moved); {web_name} in a page shows the label on the shop.</summary>
	[Fact]
	public void IncludeLabels()
	{
		var b = Page("Template_Lable_Category_Manage.aspx");
		Click(b, "btnAdd");
		b.Post("btnAddSubmit", ("txtName", "A8标签类"));
		b.Get("weblogin/Template_Lable_Operate.aspx");
		b.Post("btnAdd", ("txtTitle", "a8l67"), ("ddlXMLCategory", "A8标签类"), ("fckcontent", "<b>标签六七</b>"));
		Assert.Contains("filename=\"a8l67.html\" category=\"A8标签类\"", File.ReadAllText(Tpl("label/label.xml")));
		b.Get("weblogin/Template_Lable_Manage.aspx");
		Assert.Contains("a8l67", b.Post("btnSearch", ("ddlXMLCategory", "A8标签类")));
		Click(b, "btnEdit", ("CheckedIDS", "a8l67"));
		b.Post("btnEdit", ("fckcontent", "<b>标签六七改</b>"));
		b.Get("weblogin/Template_Lable_Operate.aspx?id=a8l67");
		Assert.Contains("该名称已存在", b.Post("btnEdit", ("txtTitle", "foot"), ("ddlXMLCategory", "A8标签类")));
		Assert.Contains("filename=\"foot.html\" category=\"公用\"", File.ReadAllText(Tpl("label/label.xml")));
		b.Get("weblogin/Template_Lable_Operate.aspx");
		Assert.Contains("该名称已存在", b.Post("btnAdd", ("txtTitle", "foot"), ("fckcontent", "<b>新页脚</b>")));
		Assert.DoesNotContain("新页脚", File.ReadAllText(Tpl("label/foot.html")));
		AddPage(b, "a8p67", "{web_a8l67}");
		Reload(b);
		Assert.Contains("<b>标签六七改</b>", site.NewBrowser().Get("a8p67.aspx"));
		b.Get("weblogin/Template_Lable_Operate.aspx?id=a8l67");
		b.Post("btnEdit", ("txtTitle", "a8l68"), ("fckcontent", "<b>标签六八</b>"));
		Assert.True(File.Exists(Tpl("label/a8l68.html")) && !File.Exists(Tpl("label/a8l67.html")));
		b.Get("weblogin/Template_Lable_Manage.aspx");
		Click(b, "btnDel", ("CheckedIDS", "a8l68"));
		Assert.False(File.Exists(Tpl("label/a8l68.html")));
	}

	/// <summary>The label dialogs list the template's styles and data and read back a label's settings; the label
	/// they build, placed into a page file, shows the newest notice on the shop, and a friend link label its links; each label
	/// kind they offer is one the template engine converts.</summary>
	[Fact]
	public void LabelDialogs()
	{
		var label = "{Web:NS=readnotice┆Loop$3┆引用样式$notice┆输出格式$out_Ul}";
		var b = Page("Template_Lable_Notice_Dialog.aspx?t=" + Uri.EscapeDataString(label));
		Assert.Contains("lab=\"Loop\" value=\"3\"", b.Html);
		Assert.Contains("<option value='noticeview'>", b.Html);
		Assert.Contains(Q("SELECT TOP 1 Name FROM Web_Category ORDER BY ID"), b.Get("weblogin/Template_Lable_Malls_Dialog.aspx"));
		Assert.Contains("value=\"PUB=userlogin\"", b.Get("weblogin/Template_Lable_Public_Dialog.aspx"));
		b.Get("weblogin/Template_Style_Operate.aspx?folder=PUB&path=default&name=x");
		Click(b, "btnAdd", ("txtTitle", "a8s68"), ("fckcontent", "<a href=\"{PUB:url}\">{PUB:name}</a>"));
		AddPage(b, "a8p68", label + "{Web:PUB=wordlink┆引用样式$a8s68┆输出格式$out_None}");
		Reload(b);
		var shop = site.NewBrowser().Get("a8p68.aspx");
		Assert.Contains(Q("SELECT TOP 1 Title FROM Web_Notice ORDER BY ID DESC"), shop);
		Assert.Contains(Q("SELECT TOP 1 '<a href=\"' + Href + '\">' + Name + '</a>' FROM Web_Link WHERE Type = 0 ORDER BY OrderID DESC"), shop);
		var convert = File.ReadAllText(Path.Combine(site.Web, "config", "convert.xml"));	// every kind a dialog offers converts
		foreach (var dialog in Directory.GetFiles(Path.Combine(site.Web, "weblogin"), "Template_Lable_*Dialog*.aspx"))
			foreach (Match m in Regex.Matches(b.Get("weblogin/" + Path.GetFileName(dialog)), "<option value=\"([A-Z]+)=(\\w+)\""))
				Assert.Matches($"(?s)<Part Key=\"{m.Groups[1].Value}\">((?!</Part>).)*<Label Name=\"{m.Groups[2].Value}\"", convert);
		foreach (var page in Directory.GetFiles(Path.Combine(site.Web, "weblogin"), "Template_La*.aspx"))	// the label pages and dialogs: nothing for a visitor without login
			Assert.DoesNotContain("<form", site.NewBrowser().Get("weblogin/" + Path.GetFileName(page)));
	}

	/// <summary>A notice style is added and edited; a label using it shows the edited style on the shop, and paged labels with no count show the next rows on page 2.</summary>
	[Fact]
	public void LabelStyles()
	{
		var b = Page("Template_Style_Operate.aspx?folder=NS&path=default&name=x");
		Click(b, "btnAdd", ("txtTitle", "a8s69"), ("fckcontent", "<em>样式六九:{NS:title}</em>"));
		b.Get("weblogin/Template_Style_Manage.aspx");
		Click(b, "btnEdit", ("CheckedIDS", "NS|a8s69"));
		Click(b, "btnEdit", ("fckcontent", "<em>样式改:{NS:title}</em>"));
		Assert.Contains("样式改:{NS:title}", b.Get("weblogin/Template_LabelView_Dialog.aspx?path=NS&txt=a8s69"));
		Assert.Contains("{NS:title}", b.Get("weblogin/Template_Style_Notice_Dialog.aspx"));
		AddPage(b, "a8p69", "{Web:NS=readnotice┆Loop$1┆引用样式$a8s69┆输出格式$out_None}");
		AddPage(b, "a8q69", "{Web:NS=readnotice┆Loop$┆分页样式$1┆引用样式$a8s69┆输出格式$out_None}{Web:NS=readnotice┆Loop$0┆分页样式$1┆引用样式$a8s69┆输出格式$out_None}");
		Reload(b);
		Assert.Contains("<em>样式改:", site.NewBrowser().Get("a8p69.aspx"));
		string Row(string page) => Regex.Match(site.NewBrowser().Get(page), "<em>样式改:([^<]+)").Groups[1].Value;	// paged labels with no count: num rows a page
		Assert.NotEqual(Row("a8q69.aspx?num=1"), Row("a8q69.aspx?num=1&page=2"));
		Assert.NotEqual("", Row("a8q69.aspx?num=1&page=2"));
		b.Get("weblogin/Template_Style_Manage.aspx");
		Click(b, "btnDel", ("CheckedIDS", "NS|a8s69"));
		Assert.False(File.Exists(Tpl("style/NS/a8s69.html")));
		Assert.Single(Regex.Matches(b.Get("weblogin/Template_Style_Manage.aspx"), "<td>login</td>"));	// style/PUB and style/pub are one folder
	}

	/// <summary>A picture category, a template picture, a product picture and its thumbnails for a new size, then cleared.</summary>
	[Fact]
	public void TemplatePictures()
	{
		var gif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");
		var b = Page("Template_PictureCategory_Manage.aspx");
		Click(b, "btnAdd");
		b.Post("btnAddSubmit", ("txtName", "a8cat"));
		b.Get("weblogin/Template_Picture_Manage.aspx?id=a8cat");
		Click(b, "btnAdd", ("listCategory", "a8cat"));
		Assert.Contains("选择正确的文件路径", b.Post("btnAddSubmit", ("UploadType", "0"), ("listPictureCategory", "a8cat")));
		b.Get("weblogin/Template_Picture_Manage.aspx?id=a8cat");
		Click(b, "btnAdd", ("listCategory", "a8cat"));
		Assert.Contains("a8logo.gif", b.Attach(("fileSrc", "a8logo.gif", gif)).Post("btnAddSubmit", ("UploadType", "0"), ("listPictureCategory", "a8cat"), ("listCategory", "a8cat")));
		Assert.True(File.Exists(Tpl("Images/a8cat/a8logo.gif")));
		b.Get("weblogin/upload/Template_Picture_Upload_Dialog.aspx?sys=1&strname=a8pic&description=x&categoryid=1");
		Assert.Contains("上传成功", b.Attach(("Filedata", "a8pic.gif", gif)).Post(null));
		var src = Q("SELECT Src FROM Web_Picture WHERE Name LIKE 'a8pic%'");
		b.Get("weblogin/Template_PictureSize_Manage.aspx");
		Click(b, "btnAdd");
		b.Post("btnAddSubmit", ("txtName", "64*48"));
		Assert.Contains("<Size value=\"64*48\" />", File.ReadAllText(Tpl("ImgSize.xml")));
		Click(b, "LinkButton1", ("CheckedIDS", "64*48"));
		for (int i = 0; i < 20 && b.Html.Contains("act=CreatePicture"); i++)
			b.Get("weblogin/" + System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(b.Html, "href='(Template_PictureSize_Manage[^']*)'").Groups[1].Value));
		Assert.True(File.Exists(Path.Combine(site.Web, src.Replace(".gif", "_64-48.gif"))));
		b.Get("weblogin/Template_PictureSize_Manage.aspx");
		Assert.Contains("清理成功", Click(b, "LinkButton3"));
		Assert.True(!File.Exists(Path.Combine(site.Web, src.Replace(".gif", "_64-48.gif"))) && File.Exists(Path.Combine(site.Web, src)));
	}
}
