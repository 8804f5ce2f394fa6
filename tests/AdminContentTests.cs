/*
 * Drives the back office content pages as a logged-in administrator, covering ads, article
 * categories, articles, reviews, documents and the picture library. It checks what the admin pages
 * and the public shop pages return and what site.Sql finds in the shared database. A new admin
 * browser is opened on a page, then its forms are posted in turn. LinkButtons are pressed by
 * posting __EVENTTARGET together with the checked IDs the grids submit. Names are unique per test,
 * because every test in the "site" collection works on the same database.
 */
using Xunit;

namespace BrineRio.Tests;

/// <summary>Back office: advertisements, articles, reviews, documents, picture library.</summary>
[Collection("site")]
public class AdminContentTests(Site site)
{
	/// <summary>
	/// Each call logs in a new admin browser, so the different pages in one test do not share form
	/// state.
	/// </summary>
	Browser Page(string page) { var b = site.Admin(); b.Get("weblogin/" + page); return b; }
	/// <summary>
	/// Returns null when no row matches, which lets a test assert that a row is absent.
	/// </summary>
	string Q(string sql) => site.Sql(sql).FirstOrDefault();
	/// <summary>
	/// Sends the IDs as CheckedIDS, the field the grids' checkboxes post. It is empty by default
	/// for buttons that need no selection.
	/// </summary>
	static string Click(Browser b, string linkButton, string ids = "") => b.Post(null, ("__EVENTTARGET", linkButton), ("CheckedIDS", ids));

	/// <summary>Ad categories and text ads; the ad plug-in writes template/default/Show/mark.js, which the shop serves.</summary>
	[Fact]
	public void Advertisements()
	{
		var b = Page("Advertisement_AdsCategory_Operate.aspx");
		// A parent category ID that does not exist, here 99, is refused with a message naming it.
		Assert.Contains("上级类别ID：99 不存在", b.Post("btnAdd", ("txtName", "测试广告位"), ("txtHeadID", "99")));
		b.Post("btnAdd", ("txtName", "测试广告位"), ("txtHeadID", "0"));
		var cate = Q("SELECT ID FROM Web_AdsCategory WHERE Name = '测试广告位'");
		b.Get("weblogin/Advertisement_Ads_Operate.aspx");
		// The form's required-field message appears in the page, so the check also runs in the
		// browser.
		Assert.Contains("请输入广告名称", b.Html);
		// A start date after the end date is refused on the server.
		Assert.Contains("开始时间不能大于结束时间", b.Post("btnAdd", ("txtName", "x"), ("txtWidth", "1"), ("txtHeight", "1"), ("txtStartDate", "2031-01-01"), ("txtEndDate", "2030-01-01")));
		foreach (var n in new[] { "广告甲", "广告乙" })
		{
			b.Get("weblogin/Advertisement_Ads_Operate.aspx");
			// Choosing the text ad type posts back to show its setting fields. The query field
			// posted below carries their values, separated by commas in the same order.
			b.Post(null, ("__EVENTTARGET", "ddlAdsType"), ("ddlAdsType", "0|文字,链接"));
			b.Post("btnAdd", ("txtCategoryID", cate), ("txtName", n), ("txtWidth", "200"), ("txtHeight", "20"), ("txtStartDate", "2024-01-01"), ("txtEndDate", "2030-01-01"), ("query", n + "文字,http://example.com/"));
		}
		// Mark names the ad's script under template/default/Show/ and also identifies the ad in
		// the queries below.
		string a = Q("SELECT Mark FROM Web_Ads WHERE Name = '广告甲'"), c = Q("SELECT Mark FROM Web_Ads WHERE Name = '广告乙'");
		b.Get("weblogin/Advertisement_Ads_Operate.aspx?id=" + a);
		b.Post("btnEdit", ("txtName", "广告甲改"), ("query", "新的广告词,http://example.com/x"));
		// The edited values are stored in QueryArray exactly as they were posted.
		Assert.Equal("新的广告词,http://example.com/x", Q("SELECT QueryArray FROM Web_Ads WHERE Name = '广告甲改'"));
		// The script the shop serves for the ad must already contain the edited text.
		Assert.Contains("新的广告词", site.NewBrowser().Get("template/default/Show/" + a + ".js"));
		b.Get("weblogin/Advertisement_Ads_Manage.aspx");
		Click(b, "btnDel", c);
		// After the delete, the ad's row is gone while the other ad is still listed.
		Assert.Empty(site.Sql($"SELECT ID FROM Web_Ads WHERE Mark = '{c}'"));
		Assert.Contains("广告甲改", b.Html);
	}

	/// <summary>Article categories in a tree; a taken sort number is refused; the shop lists the category.</summary>
	[Fact]
	public void ArticleCategories()
	{
		var b = Page("Article_ArticleCategory_Operate.aspx");
		// hftxtHeadID 0 places the category at the top level.
		b.Post("btnAdd", ("txtName", "测试文章类甲"), ("txtDescription", "甲"), ("txtOrderID", "901"), ("hftxtHeadID", "0"));
		var p = Q("SELECT ID FROM Web_ArticleCategory WHERE Name = '测试文章类甲'");
		b.Get("weblogin/Article_ArticleCategory_Operate.aspx");
		b.Post("btnAdd", ("txtName", "测试文章类乙"), ("txtDescription", "乙"), ("txtOrderID", "902"), ("hftxtHeadID", p));
		var c = Q("SELECT ID FROM Web_ArticleCategory WHERE Name = '测试文章类乙'");
		// The child's Family holds its parent's ID wrapped in commas.
		Assert.Equal($",{p},", Q($"SELECT Family FROM Web_ArticleCategory WHERE ID = {c}"));
		b.Get("weblogin/Article_ArticleCategory_Operate.aspx");
		// A sort number that is already taken, here 902, is refused.
		Assert.Contains("文章分类排序:902 已存在", b.Post("btnAdd", ("txtName", "重复"), ("txtDescription", "x"), ("txtOrderID", "902")));
		Assert.Contains("请输入分类名称", b.Html);
		b.Get("weblogin/Article_ArticleCategory_Operate.aspx?id=" + p);
		b.Post("btnEdit", ("txtName", "测试文章类甲改"));
		// The shop's list for the category must show its new name.
		Assert.Contains("测试文章类甲改", site.NewBrowser().Get("articlelist.aspx?id=" + p));
		b.Get("weblogin/Article_ArticleCategory_Manage.aspx");
		Click(b, "btnDel", c);
		Assert.Empty(site.Sql("SELECT ID FROM Web_ArticleCategory WHERE Name = '测试文章类乙'"));
	}

	/// <summary>An article with content, an attachment, a title picture, related products and articles (the hidden fields as
	/// the controls' scripts fill them), a link article, an edit and a delete; the shop shows the article.</summary>
	[Fact]
	public void Articles()
	{
		var b = Page("Document_Document_Manage.aspx");
		Click(b, "btnAdd");
		// Creates an attachment first, so that the article form lists it with a checkbox.
		b.Post("btnAddSubmit", ("listDocumentCategory", "13"), ("txtNameAdd", "文章用附件"));
		var doc = Q("SELECT ID FROM Web_Attachment WHERE Name = '文章用附件'");
		b.Get("weblogin/Article_Article_Operate.aspx");
		Assert.Contains("请输入标题", b.Html);
		site.ControlScripts(b.Html);
		// The checkbox's generated name ends in CheckBoxID, and its value is the attachment's ID,
		// so the box for that attachment is found by its value.
		var box = System.Text.RegularExpressions.Regex.Match(b.Html, $"name=\"([^\"]+CheckBoxID)\"[^>]*value=\"{doc}\"").Groups[1].Value;
		// The hidden fields hold what the picture, product and article pickers would put there: a
		// picture path, products 1 and 2, and article 1.
		b.Post("btnAdd", ("txtTitle", "测试文章甲"), ("ddlCategory", "1"), ("txtKeywords", "k"), ("txtDescription", "d"), ("txtArticleReview", "r"), ("fckContent", "<p>甲的内容</p>"), (box, "on"),
			("imgSrcList_hid01", "UploadFile/default.jpg"), ("slbProduct_hid01", "1,2"), ("slbArticle_hid01", "1"));
		var id = Q("SELECT ID FROM Web_Article WHERE Title = '测试文章甲'");
		Assert.Equal(doc, Q($"SELECT AttachmentID FROM Web_ArticleAttachment WHERE ArticleID = {id}"));
		b.Get("weblogin/Article_Article_OperateLink.aspx");
		b.Post("btnAddSubmit", ("txtTitle", "测试链接文章"), ("txtUrl", "http://example.com/news"), ("ddlCategory", "1"), ("txtArticleReview", "r"), ("txtOrderID", "0"));
		// Type = 1 marks a link article.
		var link = Q("SELECT ID FROM Web_Article WHERE Title = '测试链接文章' AND Type = 1");
		b.Get("weblogin/Article_Article_Operate.aspx?id=" + id);
		// The edit posts only the title and content; the checks below expect the related products,
		// picture and linked article to survive it.
		b.Post("btnAdd", ("txtTitle", "测试文章甲改"), ("fckContent", "<p>改过的内容</p>"));
		Assert.Equal(new[] { "1", "2" }, site.Sql($"SELECT ProductID FROM Web_ArticleProduct WHERE ArticleID = {id} ORDER BY ProductID"));
		// SrcList holds the title picture, and LinkTo the related article.
		Assert.Equal("UploadFile/default.jpg|1", Q($"SELECT A.SrcList + '|' + CAST(L.LinkTo AS varchar) FROM Web_Article A INNER JOIN Web_ArticleLink L ON L.ArticleID = A.ID WHERE A.ID = {id}"));
		site.Sql($"UPDATE Web_Article SET IsComments = 0 WHERE ID = {id}");
		b.Get("weblogin/Article_Article_Operate.aspx?id=" + id);
		b.Post("btnAdd", ("fckContent", "<p>改过的内容</p>"));
		// Comments are switched off directly in the database, and the edit must not switch them
		// back on.
		Assert.Equal("0", Q($"SELECT IsComments FROM Web_Article WHERE ID = {id}"));	// an edit keeps the stored comment permission
		Assert.Contains("改过的内容", site.NewBrowser().Get("article.aspx?id=" + id));
		site.Sql($"UPDATE Web_Article SET Auther = 'R&D' WHERE ID = {id}");
		b.Get("weblogin/Article_Article_Manage.aspx");
		// The first sort by ID, and the second one below, toggles the direction so that the newest
		// articles come first.
		b.Post(null, ("__EVENTTARGET", "GridViewShow"), ("__EVENTARGUMENT", "Sort$ID"));
		Assert.Contains(">R&amp;D<", b.Post(null, ("__EVENTTARGET", "GridViewShow"), ("__EVENTARGUMENT", "Sort$ID")));	// sorted newest first, the author still HTML-encoded
		// Only the link article is deleted; the edited article stays for the shop.
		Click(b, "btnDel", link);
		Assert.Empty(site.Sql($"SELECT ID FROM Web_Article WHERE ID = {link}"));
	}

	/// <summary>Two reviews left on the shop's article page; one is answered, one refused and deleted.</summary>
	[Fact]
	public void ArticleReviews()
	{
		// Uses the smallest article ID, so the test does not depend on which articles the other
		// tests add.
		var aid = Q("SELECT MIN(ID) FROM Web_Article");
		using var shop = new HttpClient();
		foreach (var t in new[] { "测试评论甲", "测试评论乙" })
			shop.Send(new HttpRequestMessage(HttpMethod.Post, site.Url + "article.aspx?id=" + aid) { Content = new FormUrlEncodedContent(new Dictionary<string, string> { ["act"] = "review", ["title"] = t, ["content"] = t + "内容", ["star"] = "5" }) }).EnsureSuccessStatusCode();
		string r1 = Q("SELECT ID FROM Web_ArticleReview WHERE Title = '测试评论甲'"), r2 = Q("SELECT ID FROM Web_ArticleReview WHERE Title = '测试评论乙'");
		var b = Page("Article_ArticleReview_Manage.aspx");
		Assert.Contains("测试评论乙", b.Html);
		Assert.Contains("测试评论乙", Click(Page("Article_Article_Manage.aspx"), "btnReply", aid));
		// Reply for another article must not list this article's review, so the list is filtered
		// by the article chosen.
		Assert.DoesNotContain("测试评论乙", Click(Page("Article_Article_Manage.aspx"), "btnReply", Q($"SELECT MAX(ID) FROM Web_Article WHERE ID <> {aid}")));	// the reviews of the chosen article only
		Click(b, "btnEdit", r1);
		Assert.Contains("测试评论甲内容", b.Html);
		// Answering the review sets IsRemark to 1.
		b.Post("btnAddSubmit", ("txtRemark", "谢谢"));
		Assert.Equal("1", Q($"SELECT IsRemark FROM Web_ArticleReview WHERE ID = {r1}"));
		// Refusing a review sets IsPass to 0, and the delete then removes it.
		Click(b, "btnUnPass", r2);
		Assert.Equal("0", Q($"SELECT IsPass FROM Web_ArticleReview WHERE ID = {r2}"));
		Click(b, "btnDel", r2);
		Assert.Empty(site.Sql($"SELECT ID FROM Web_ArticleReview WHERE ID = {r2}"));
	}

	/// <summary>Document categories and documents (a small file uploaded into UploadFile/Attachment; a page the server would run refused).</summary>
	[Fact]
	public void Documents()
	{
		var b = Page("Document_Category_Manage.aspx");
		foreach (var n in new[] { "测试附件类甲", "测试附件类乙" })
		{
			Click(b, "btnAdd");
			b.Post("btnAddSubmit", ("txtName", n), ("txtDescription", n));
		}
		// The empty add form shows the required-name message.
		Assert.Contains("请输入分类名称", Click(b, "btnAdd"));
		string a = Q("SELECT ID FROM Web_AttachmentCategory WHERE Name = '测试附件类甲'"), c = Q("SELECT ID FROM Web_AttachmentCategory WHERE Name = '测试附件类乙'");
		Click(b, "btnEdit", a);
		b.Post("btnEditSubmit", ("txtName", "测试附件类甲改"));
		Click(b, "btnDel", c);
		// The rename has taken effect and the second category is gone.
		Assert.Equal(new[] { "测试附件类甲改" }, site.Sql("SELECT Name FROM Web_AttachmentCategory WHERE Name LIKE '测试附件类%'"));
		b.Get("weblogin/Document_Document_Manage.aspx");
		Click(b, "btnAdd");
		b.Post("btnAddSubmit", ("listDocumentCategory", a), ("txtNameAdd", "测试说明书"), ("txtDescription", "说明"));
		var d = Q("SELECT ID FROM Web_Attachment WHERE Name = '测试说明书'");
		Click(b, "btnEdit", d);
		b.Post("btnEditSubmit", ("txtNameAdd", "测试说明书改"));
		// The edit changed the name without changing the category.
		Assert.Equal(a, Q($"SELECT CategoryID FROM Web_Attachment WHERE Name = '测试说明书改'"));
		Click(b, "btnAdd");
		// A file with the .aspx extension is refused with a message.
		Assert.Contains("不允许上传该类型的文件", b.Attach(("fileSrc", "run.aspx", "<%@ Page Language=\"C#\" %>RAN"u8.ToArray())).Post("btnAddSubmit", ("listDocumentCategory", a), ("txtNameAdd", "测试页面"), ("txtDescription", "页")));
		// The refused upload leaves no attachment row behind.
		Assert.Null(Q("SELECT Src FROM Web_Attachment WHERE Name = '测试页面'"));
		// No .aspx file is written anywhere under UploadFile.
		Assert.Empty(Directory.GetFiles(Path.Combine(site.Web, "UploadFile"), "*.aspx", SearchOption.AllDirectories));
	}

	/// <summary>Picture library categories; the picture dialog lists a library picture and hands the chosen one back;
	/// pictures uploaded into the library (a text file refused), listed by category, one deleted.</summary>
	[Fact]
	public void PictureLibrary()
	{
		var b = Page("Picture_Category_Manage.aspx");
		foreach (var n in new[] { "测试图片类甲", "测试图片类乙" })
		{
			Click(b, "btnAdd");
			b.Post("btnAddSubmit", ("txtName", n), ("txtDescription", n));
		}
		string a = Q("SELECT ID FROM Web_PictureCategory WHERE Name = '测试图片类甲'"), c = Q("SELECT ID FROM Web_PictureCategory WHERE Name = '测试图片类乙'");
		// The edit form shows the required-name message.
		Assert.Contains("请输入分类名称", Click(b, "btnEdit", a));
		b.Post("btnEditSubmit", ("txtName", "测试图片类甲改"));
		Click(b, "btnDel", c);
		Assert.Equal(new[] { "测试图片类甲改" }, site.Sql("SELECT Name FROM Web_PictureCategory WHERE Name LIKE '测试图片类%'"));
		// Inserted directly, so that the picture dialog has a picture in the category to list.
		site.Sql($"INSERT INTO Web_Picture (Name, Description, Src, CategoryID) VALUES ('测试图片', '', 'UploadFile/test_pic.gif', {a})");
		// A visitor who is not logged in does not get the category list in the dialog.
		Assert.DoesNotContain("测试图片类甲改", site.NewBrowser().Get("weblogin/Picture_Select_Dialog.aspx"));	// not for a visitor without login
		var d = Page("Picture_Select_Dialog.aspx");
		Assert.Contains("测试图片类甲改", d.Html);
		// The checkbox is found by its value, the picture's path, because its generated name ends
		// in cbxImg.
		var box = System.Text.RegularExpressions.Regex.Match(d.Html, "name=\"([^\"]+cbxImg)\"[^>]*value=\"UploadFile/test_pic.gif\"").Groups[1].Value;
		// The chosen path comes back framed by || and $$ in the page.
		Assert.Contains("||UploadFile/test_pic.gif$$", d.Post("Button1", (box, "on")));
		// A row with the chosen path is expected in Web_ProductImg.
		Assert.NotEmpty(site.Sql("SELECT ID FROM Web_ProductImg WHERE Src = 'UploadFile/test_pic.gif'"));
		// the library page (a menu entry) opens the uploader for the chosen category; only gif and jpg files are taken
		Assert.Contains("href=\"Picture_Picture_Manage.aspx\"", b.Get("weblogin/index.aspx"));
		Assert.Contains("upload/Template_Picture_Upload_Dialog.aspx?sys=1&categoryid=", b.Get("weblogin/Picture_Picture_Manage.aspx"));
		// The same bytes are sent under all three names, so only the extension differs between the
		// uploads.
		var gif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");
		b.Get($"weblogin/upload/Template_Picture_Upload_Dialog.aspx?sys=1&categoryid={a}&strname=j55pic");
		foreach (var f in new[] { "j55a.gif", "j55b.jpg", "j55c.txt" })
			Assert.Contains("上传成功", b.Attach(("Filedata", f, gif)).Post(null));
		var pics = site.Sql($"SELECT id FROM Web_Picture WHERE Name LIKE 'j55pic%' AND CategoryID = {a} ORDER BY id");
		// Only the gif and the jpg are stored, so two rows are expected.
		Assert.Equal(2, pics.Count);
		b.Get("weblogin/Picture_Picture_Manage.aspx");
		// Choosing the category posts back and lists only that category's pictures.
		var list = b.Post(null, ("__EVENTTARGET", "ddlCategory"), ("ddlCategory", a));
		// The stored names are the strname prefix with a numbered suffix: j55pic_0, j55pic_1.
		Assert.Contains("j55pic_0", list);
		Assert.Contains("j55pic_1", list);
		// Deleting the first picture leaves only the second.
		Click(b, "btnDel", pics[0]);
		Assert.Equal(new[] { pics[1] }, site.Sql("SELECT id FROM Web_Picture WHERE Name LIKE 'j55pic%'"));
	}
}
