/*
 * Drives the shop's back-office pages over HTTP and checks each change in the returned page, in
 * database rows read through site.Sql, in files under the web folder, or on the storefront as a
 * fresh browser sees it. Each test gets a browser from site.Admin() through Page, posts WebForms
 * forms and postbacks, then finds the rows it created by their test names. Mail is checked end to
 * end: MailToSink points the enabled mail settings at a loopback SMTP server held in one static
 * SmtpSink, and Body reads back what the shop sent. The sink and the site fixture are shared, so
 * messages and rows from other tests remain; Body picks the newest mail and SQL lookups filter by
 * names unique to each test.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

/// <summary>Back office: e-mail and system settings, delivery and payment methods.</summary>
[Collection("site")]
public class AdminSettingsTests(Site site)
{
	/// <summary>
	/// One sink for the whole class: its listener starts before the type is first used and stays
	/// up, so every test that sends mail reaches the same port and all messages collect in one
	/// list.
	/// </summary>
	static readonly SmtpSink sink = new();
	/// <summary>
	/// Returns the browser after it has loaded the page, so a following Post goes to that page.
	/// </summary>
	Browser Page(string page) { var b = site.Admin(); b.Get("weblogin/" + page); return b; }
	/// <summary>
	/// First column of the first row, or null when the query returns no rows; GroupMail expects an
	/// empty string, not null, for an empty column of an existing row.
	/// </summary>
	string Q(string sql) => site.Sql(sql).FirstOrDefault();
	/// <summary>
	/// Fires a WebForms postback for a link button by naming it in __EVENTTARGET with no submit
	/// button, and sends the chosen ids, comma separated, as CheckedIDS; on the plug-in pages the
	/// ids are plug-in names such as "Self".
	/// </summary>
	static string Click(Browser b, string linkButton, string ids = "") => b.Post(null, ("__EVENTTARGET", linkButton), ("CheckedIDS", ids));
	/// <summary>
	/// Reads a file the shop wrote, relative to the site's web folder, so generated config, sitemap
	/// and script files can be checked directly.
	/// </summary>
	string WebFile(string path) => File.ReadAllText(Path.Combine(site.Web, path));

	/// <summary>Points the enabled mail settings (row 1) at the sink, as an admin does on the settings page.</summary>
	void MailToSink() => Page("System_EmailConfig_Operate.aspx?id=1").Post("btnEdit", ("txtSmtp", "127.0.0.1"), ("txtPort", sink.Port.ToString()), ("cbIsUsed", "on"));

	/// <summary>A storefront form that is not the page's first form (registration, subscription).</summary>
	void StorePost(string page, params (string, string)[] form) =>
		Assert.True(new HttpClient().PostAsync(site.Url + page, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))).Result.StatusCode < HttpStatusCode.InternalServerError);

	/// <summary>Mail categories and contents; a default content stays, variables are {table.column}.</summary>
	[Fact]
	public void MailContents()
	{
		// Searching for 订单 must list the category 订单邮件, which this test does not create.
		var b = Page("Email_EmailCategory_Manage.aspx");
		Assert.Contains("订单邮件", b.Post("btnSearch", ("txtName", "订单")));
		foreach (var n in new[] { "测试分类甲", "测试分类乙" })
		{
			b.Get("weblogin/Email_EmailCategory_Operate.aspx");
			// The apostrophe in the description checks that quotes are stored as typed.
			b.Post("btnSave", ("txtName", n), ("txtDescription", "O'说明"));
		}
		b.Get("weblogin/Email_EmailCategory_Operate.aspx");
		Assert.Contains("请输入分类名", b.Post("btnSave", ("txtName", "")));
		// Opens the first category's edit form by its id; the post sends only a new name.
		b.Get("weblogin/Email_EmailCategory_Operate.aspx?id=" + Q("SELECT id FROM Web_EmailCategory WHERE name = '测试分类甲'"));
		b.Post("btnSave", ("txtName", "测试分类甲改"));
		// Both categories keep the quoted description, the edited one included; the two values are
		// equal, so the row order of this query does not matter.
		Assert.Equal(new[] { "O'说明", "O'说明" }, site.Sql("SELECT Description FROM Web_EmailCategory WHERE name IN ('测试分类甲改', '测试分类乙')"));
		b.Get("weblogin/Email_EmailContent_Operate.aspx");
		Assert.Contains("{Web_User.TrueName}", b.Html);
		Assert.Contains("请输入标题", b.Post("btnSave", ("txtTitle", ""), ("ddlCategoryId", "1")));
		foreach (var t in new[] { "测试邮件甲", "测试邮件乙" })
		{
			b.Get("weblogin/Email_EmailContent_Operate.aspx");
			b.Post("btnSave", ("txtTitle", t), ("ddlCategoryId", "3"), ("fckContent", "<p>{Web_User.Name}，您好</p>"), ("cbIsAct", "on"));
		}
		// Ids are read back by title because they are not known beforehand.
		string a = Q("SELECT id FROM Web_EmailContent WHERE Title = '测试邮件甲'"), c = Q("SELECT id FROM Web_EmailContent WHERE Title = '测试邮件乙'");
		b.Get("weblogin/Email_EmailContent_Operate.aspx?id=" + a);
		b.Post("btnSave", ("txtTitle", "测试邮件甲改"), ("fckContent", "<p>改</p>"));
		Assert.Equal("<p>改</p>", Q($"SELECT Content FROM Web_EmailContent WHERE id = {a}"));
		b.Get("weblogin/Email_EmailContent_Manage.aspx");
		// Tries to delete the default content 4 together with c; the next assertion expects only 4
		// left, so the default row is kept while the other goes.
		Click(b, "btnDel", "4," + c);
		Assert.Equal(new[] { "4" }, site.Sql($"SELECT id FROM Web_EmailContent WHERE id IN (4, {c})"));
		// A search by title and category 3 lists the edited content under its new title.
		Assert.Contains("测试邮件甲改", b.Post("btnSearch", ("txtTitle", "测试邮件"), ("ddlCategoryId", "3")));
		// The default content still holds its {Mail.Password} variable after the delete attempt.
		Assert.Contains("{Mail.Password}", Q("SELECT Content FROM Web_EmailContent WHERE id = 4"));
	}

	/// <summary>Groups with members, subscriptions confirmed by mail, a group mail that arrives filled in; its log listed, a row deleted.</summary>
	[Fact]
	public void GroupMail()
	{
		// Points mail at the sink before the confirmation and group mails below go out.
		MailToSink();
		// Registers through the storefront form; the true name "真" plus the user name is what the
		// group mail must later put in place of {Web_User.TrueName}.
		foreach (var n in new[] { "grpuser1", "grpuser2" })
			StorePost("register.aspx", ("op", "OP_Register"), ("url", "/temp/default/register.aspx"), ("txtUID", n), ("txtEmail", n + "@example.com"), ("txtPass01", "pass1234"), ("txtTrueName", "真" + n), ("rblSex", "0"));
		// Subscribes two addresses with no user name; their Status is checked after confirmation.
		foreach (var e in new[] { "grpsub1@example.com", "grpsub2@example.com" })
			StorePost("subscription.aspx", ("username", ""), ("email", e), ("subscriptioncategoryid", "1"), ("act", "insert"));
		var b = Page("Email_Subscription_Manage.aspx");
		// Confirms every grpsub subscription in one postback, joining their ids with commas, for
		// example "12,13".
		Click(b, "btnConfirm", string.Join(",", site.Sql("SELECT id FROM Web_Subscription WHERE Email LIKE 'grpsub%'")));
		Assert.Equal(new[] { "1", "1" }, site.Sql("SELECT Status FROM Web_Subscription WHERE Email LIKE 'grpsub%'"));
		// Confirming sends a thank-you mail; Body returns the latest one to that address.
		Assert.Contains("感谢您订阅", sink.Body("grpsub2@example.com"));
		b.Get("weblogin/Email_EmailGroup_Operate.aspx");
		Assert.Contains("请输入组名", b.Post("btnSave", ("txtName", "")));
		b.Post("btnSave", ("txtName", "测试组甲"));
		b.Get("weblogin/Email_EmailGroup_Operate.aspx");
		b.Post("btnSave", ("txtName", "测试组乙"));
		var g = Q("SELECT id FROM Web_EmailGroup WHERE Name = '测试组甲'");
		b.Get("weblogin/Email_EmailGroup_Manage.aspx");
		// Opens the member picker for group g.
		Click(b, "btnAddUser", g);
		// Picks the checkbox of each user whose label text starts with grpuser: the pattern
		// captures the input's name, for example cblUser$5, optionally skipping an opening label
		// tag, and pairs it with "on" as a checked box.
		var boxes = Regex.Matches(b.Html, "name=\"(cblUser\\$\\d+)\"[^>]*>(?:<label[^>]*>)?grpuser").Select(m => (m.Groups[1].Value, "on")).ToArray();
		b.Post("btnSave", boxes);
		Assert.Equal(2, site.Sql($"SELECT UserName FROM Web_EmailGroupUser WHERE groupid = {g}").Count);
		b.Get("weblogin/Email_GroupSend_Operate.aspx");
		// Postback on the second send-object option, so the page shows the group list that the
		// send below uses.
		b.Post(null, ("__EVENTTARGET", "rblSendObject$1"), ("rblSendObject", "1"));
		// The response must link to the mail log; the posted body uses {Web_User.TrueName}, which
		// each recipient's mail must carry filled in with that user's true name.
		Assert.Contains("href=\"Email_EmailLog_Manage.aspx\"", b.Post("btnSend", ("lbEmailGroupList", g), ("FCKContent", "<p>{Web_User.TrueName}，新品上市</p>")));
		Assert.Contains("真grpuser1，新品上市", sink.Body("grpuser1@example.com"));
		Assert.Contains("真grpuser2，新品上市", sink.Body("grpuser2@example.com"));
		// Status 1 for this mail, which the log page shows as 成功.
		Assert.Equal("1", Q("SELECT SendStatus FROM Web_EmailLog WHERE SendObjectEmail = 'grpuser2@example.com'"));
		Assert.Equal("", Q("SELECT EmailTitle FROM Web_EmailLog WHERE SendObjectEmail = 'grpuser2@example.com'"));	// no stored content chosen: no prompt text as the subject
		// The log row must show the address, one further cell, then 成功.
		Assert.Matches("grpuser2@example.com</td><td>[^<]*</td><td>\\s*成功", b.Get("weblogin/Email_EmailLog_Manage.aspx"));
		// Deletes only the first user's log row, chosen by its id.
		Click(b, "btnDel", Q("SELECT id FROM Web_EmailLog WHERE SendObjectEmail = 'grpuser1@example.com'"));
		Assert.Equal(new[] { "grpuser2@example.com" }, site.Sql("SELECT SendObjectEmail FROM Web_EmailLog WHERE SendObjectEmail LIKE 'grpuser%'"));
	}

	/// <summary>Variable tables (a taken sort number is refused) and their fields.</summary>
	[Fact]
	public void MailVariables()
	{
		var b = Page("Email_EmailVariableTable_Manage.aspx");
		// The third entry reuses sort number 932 and must be refused.
		foreach (var (n, o) in new[] { ("Web_Product", "931"), ("Web_VirtualCard", "932"), ("Web_Other", "932") })
		{
			// Each add first opens the add panel with the btnAdd postback, then submits it.
			Click(b, "btnAdd");
			b.Post("btnAddSubmit", ("txtNameAdd", n), ("txtDescriptionAdd", n), ("txtOrderIDAdd", o));
		}
		Assert.Contains("邮件变量排序:932 已存在", b.Html);
		// The refused table is not stored at all.
		Assert.Empty(site.Sql("SELECT ID FROM Web_EmailVariableTable WHERE Name = 'Web_Other'"));
		var t = Q("SELECT ID FROM Web_EmailVariableTable WHERE Name = 'Web_Product'");
		b.Get("weblogin/Email_EmailVariableField_Manage.aspx");
		Click(b, "btnAdd");
		// A field belongs to the table chosen by id in the dropdown.
		b.Post("btnAddSubmit", ("ddlTableIDAdd", t), ("txtNameAdd", "Price"), ("txtDescriptionAdd", "价格"), ("txtOrderIDAdd", "933"));
		Assert.Contains("价格", b.Post("btnSearch", ("ddlTableName", t)));
		// Web_Product is added by this test, so its only field is Price.
		Assert.Equal("Price", Q($"SELECT Name FROM Web_EmailVariableField WHERE EmailVariableTableID = {t}"));
		var visitor = site.NewBrowser();	// a visitor without login gets no list
		visitor.Get("weblogin/Email_EmailVariableField_Manage.aspx");
		// A search posted without login must not return the field list.
		Assert.DoesNotContain("价格", visitor.Post("btnSearch"));
	}

	/// <summary>SMTP settings; the test mail reaches the sink, an empty test address is refused.</summary>
	[Fact]
	public void SmtpSettings()
	{
		// Points the settings at the sink here as well, rather than relying on another test to
		// have done it.
		MailToSink();
		var b = Page("System_EmailConfig_Operate.aspx?id=1");
		// The test send needs an address; an empty one gives a prompt.
		Assert.Contains("请输入发送邮件地址", b.Post("btnSendTest", ("txtEmail", "")));
		Assert.Contains("测试邮件发送成功", b.Post("btnSendTest", ("txtEmail", "smtptest@example.com")));
		Assert.Contains("测试通过", sink.Body("smtptest@example.com"));
		b.Get("weblogin/System_EmailConfig_Operate.aspx");
		// Adding settings without a send type is refused; the next post adds ddlSendType NetMail
		// and a port.
		Assert.Contains("请选择邮件发送方式", b.Post("btnAdd", ("txtSmtp", "smtp2.example.com"), ("txtName", "备用"), ("txtLoginId", "b@example.com"), ("txtRevertEmail", "b@example.com")));
		b.Post("btnAdd", ("ddlSendType", "NetMail"), ("txtSmtp", "smtp2.example.com"), ("txtPort", "25"), ("txtName", "备用"), ("txtLoginId", "b@example.com"), ("txtRevertEmail", "b@example.com"));
		Assert.Contains("smtp2.example.com", Page("System_EmailConfig_Manage.aspx").Html);
		// The new row is posted without cbIsUsed, so the enabled row still carries the sink's
		// port.
		Assert.Equal(sink.Port.ToString(), Q("SELECT Port FROM Web_EmailConfig WHERE IsUsed = 1"));
	}

	/// <summary>Site settings in BaseConfig.xml; the shop shows the new title and closes and opens again.</summary>
	[Fact]
	public void SiteSettings()
	{
		(string, string)[] keep = { ("fckCopyRight", "版权所有"), ("fckProtocol", "注册即表示同意本站会员协议。") };
		var b = Page("System_Config_Operate.aspx");
		b.Post("btnSubmit", [.. keep, ("txtWebTitle", "测试设置小店"), ("txtICPCard_Number", "京ICP备000001号")]);
		// A fresh browser, with no login or cookies, sees the new title on the storefront.
		Assert.Contains("测试设置小店", site.NewBrowser().Get("index.aspx"));
		b.Get("weblogin/System_Config_Operate.aspx");
		Assert.Contains("京ICP备000001号", b.Html);
		// rblIsClose 1 closes the shop with txtCloseContent as its message.
		b.Post("btnSubmit", [.. keep, ("rblIsClose", "1"), ("txtCloseContent", "盘点中")]);
		// Kept after reopening, so the same visitor is checked while closed and then while open.
		var shop = site.NewBrowser();
		Assert.Contains("盘点中", shop.Get("index.aspx"));
		b.Get("weblogin/System_Config_Operate.aspx");
		b.Post("btnSubmit", [.. keep, ("rblIsClose", "0"), ("txtWebTitle", "我的网店")]);
		shop.Get("index.aspx");
		// The same visitor's final address must end in /index.aspx once the shop is open again.
		Assert.EndsWith("/index.aspx", shop.Address.AbsolutePath);
	}

	/// <summary>A province with two cities, one renamed and one deleted; a member's new city is shown again.</summary>
	[Fact]
	public void Areas()
	{
		var b = Page("System_Area_Manage.aspx");
		// IsFirst adds a top-level area; Area_1 is empty because nothing is selected yet.
		b.Post("btnAddSubmit", ("txtName", "测试省"), ("IsFirst", "on"), ("Area_1", ""));
		var p = Q("SELECT id FROM Web_Area WHERE Name = '测试省' AND Level = 1");
		// Selecting the province in Area_1 by postback makes it the parent of the areas added
		// next.
		b.Post(null, ("__EVENTTARGET", "Area_1"), ("Area_1", p));
		// With Area_2 empty, both cities go under the province.
		foreach (var c in new[] { "测试市甲", "测试市乙" }) b.Post("btnAddSubmit", ("txtName", c), ("Area_2", ""));
		// ORDER BY id gives the order of creation.
		Assert.Equal(new[] { "测试市甲", "测试市乙" }, site.Sql($"SELECT Name FROM Web_Area WHERE HeadID = {p} ORDER BY id"));
		string a = Q("SELECT id FROM Web_Area WHERE Name = '测试市甲'"), c2 = Q("SELECT id FROM Web_Area WHERE Name = '测试市乙'");
		// Selects city a in Area_2; btnEdit then btnEditSubmit rename that selected city.
		b.Post(null, ("__EVENTTARGET", "Area_2"), ("Area_2", a), ("Area_3", ""));
		b.Post("btnEdit", ("Area_3", ""));
		b.Post("btnEditSubmit", ("txtName", "测试市甲改"), ("Area_3", ""));
		// Selects the second city, which btnDelete then removes.
		b.Post(null, ("__EVENTTARGET", "Area_2"), ("Area_2", c2), ("Area_3", ""));
		b.Post("btnDelete", ("Area_3", ""));
		Assert.Equal(new[] { "测试市甲改" }, site.Sql($"SELECT Name FROM Web_Area WHERE HeadID = {p}"));
		b.Post("btnAddSubmit", ("txtName", "测试区"), ("Area_3", ""));
		Assert.Equal(a, Q("SELECT HeadID FROM Web_Area WHERE Name = '测试区'"));	// under the city left selected, not the deleted one
		// A member row inserted directly with AreaID a, so its member page must preselect the
		// whole area chain.
		site.Sql($"INSERT INTO Web_User (Name, Email, Password, GroupID, IsLock, Score, AreaID) VALUES ('u28', 'u28@x.com', '', 1, 0, 0, {a})");
		var member = b.Get("weblogin/User_User_Operate.aspx?id=" + Q("SELECT ID FROM Web_User WHERE Name = 'u28'"));
		// The pattern needs the province option selected and, later in the page, the option of
		// city a selected; (?s) lets .* cross line breaks.
		Assert.Matches($"(?s)<option selected=\"selected\" value=\"{p}\">测试省</option>.*<option selected=\"selected\" value=\"{a}\">", member);	// shown again
	}

	/// <summary>A help category and two help articles, one edited and moved; the shop shows them.</summary>
	[Fact]
	public void Help()
	{
		var b = Page("System_HelpCategory_Operate.aspx");
		Assert.Contains("请输入分类名称", b.Post("btnSave", ("txtName", "")));
		b.Post("btnSave", ("txtName", "测试帮助类"), ("txtOrderID", "5"));
		var cat = Q("SELECT id FROM Web_HelpCategory WHERE name = '测试帮助类'");
		// Order numbers 51 and 52 give the move below a known neighbour.
		foreach (var (t, o) in new[] { ("测试帮助甲", "51"), ("测试帮助乙", "52") })
		{
			b.Get("weblogin/System_Help_Operate.aspx");
			b.Post("btnSave", ("ddlCategoryID", cat), ("txtTitle", t), ("txtOrderID", o), ("fckContent", "<p>" + t + "的内容</p>"));
		}
		string a = Q("SELECT id FROM Web_Help WHERE title = '测试帮助甲'"), c = Q("SELECT id FROM Web_Help WHERE title = '测试帮助乙'");
		b.Get("weblogin/System_Help_Operate.aspx?id=" + a);
		// The edit posts no category or order number.
		b.Post("btnSave", ("txtTitle", "测试帮助甲改"), ("fckContent", "<p>七天内可退换</p>"));
		b.Get("weblogin/System_Help_Manage.aspx");
		// Moves up article a, whose order number is 51.
		Click(b, "btnUp", a);
		// Worked through: a held 51 and 测试帮助乙 held 52; after the move a holds 52.
		Assert.Equal("52", Q($"SELECT OrderID FROM Web_Help WHERE id = {a}"));
		Assert.Contains("测试帮助乙", b.Post("btnSearch", ("txtTitle", "测试帮助"), ("ddlCategoryID", cat)));
		var page = site.NewBrowser().Get("help.aspx?id=" + a);
		Assert.Contains("测试帮助甲改", page);
		Assert.Contains("七天内可退换", page);
		Assert.Contains("测试帮助乙", site.NewBrowser().Get("help.aspx?id=" + c));
		b.Get("weblogin/System_Help_Operate.aspx");	// quotes are stored as typed and shown back so for the next edit
		b.Post("btnSave", ("ddlCategoryID", cat), ("txtTitle", "O'Neil帮助"), ("fckContent", "<p>It's</p>"));
		b.Get("weblogin/System_Help_Operate.aspx?id=" + Q($"SELECT id FROM Web_Help WHERE CategoryID = {cat} AND title LIKE 'O%'"));
		// The second edit posts only content, with doubled quotes that must stay as two characters
		// each.
		b.Post("btnSave", ("fckContent", "<p>It's ''ok''</p>"));
		// Title and content are joined in SQL with +, giving "O'Neil帮助|<p>It's ''ok''</p>" only
		// when no quote was added or removed.
		Assert.Equal("O'Neil帮助|<p>It's ''ok''</p>", Q($"SELECT Title + '|' + Content FROM Web_Help WHERE CategoryID = {cat} AND title LIKE 'O%'"));
		foreach (var editing in new[] { "System_Help_Operate", "System_Notice_Operate", "Email_EmailContent_Operate", "Email_GroupSend_Operate", "System_Config_Operate", "Tool_PageHelp_Manage" })
			Assert.Contains("src=\"editor/fckeditor.js\"", b.Get($"weblogin/{editing}.aspx"));	// the editor that the page's script creates
	}

	/// <summary>Links, notices and hot keywords; the shop lists the notices.</summary>
	[Fact]
	public void LinksNoticesKeywords()
	{
		var b = Page("System_Link_Operate.aspx");
		// An empty name is refused with a prompt asking for name and URL.
		Assert.Contains("请输入名称和网址", b.Post("btnSave", ("txtName", "")));
		// Link types 0 and 1; the search below filters on type 1 and must list 测试链接乙.
		foreach (var (n, t) in new[] { ("测试链接甲", "0"), ("测试链接乙", "1") })
		{
			b.Get("weblogin/System_Link_Operate.aspx");
			b.Post("btnSave", ("txtName", n), ("txtHref", "http://example.com/" + t), ("rblType", t), ("rblImgType", "1"), ("txtSrc", "http://example.com/l.gif"));
		}
		Assert.Contains("测试链接乙", Page("System_Link_Manage.aspx").Post("btnSearch", ("txtName", "测试链接"), ("ddlLinkTypeID", "1")));
		foreach (var t in new[] { "测试公告甲", "测试公告乙" })
		{
			b.Get("weblogin/System_Notice_Operate.aspx");
			b.Post("btnSave", ("txtTitle", t), ("txtAuthor", "店长"), ("fckContent", "<p>" + t + "</p>"));
		}
		Assert.Contains("测试公告乙", site.NewBrowser().Get("noticelist.aspx"));
		Assert.Contains("测试公告甲", site.NewBrowser().Get("notice.aspx?id=" + Q("SELECT id FROM Web_Notice WHERE title = '测试公告甲'")));
		foreach (var k in new[] { "测试词甲", "测试词乙" })
		{
			b.Get("weblogin/System_SearchKey_Operate.aspx");
			b.Post("btnSave", ("txtName", k), ("txtCount", "3"));
		}
		b.Get("weblogin/System_SearchKey_Manage.aspx");
		// Makes both keywords visible in one postback; IsShow becomes 1 for both.
		Click(b, "btnVisibleT", string.Join(",", site.Sql("SELECT id FROM Web_SearchKey WHERE Name LIKE '测试词%'")));
		Assert.Equal(new[] { "1", "1" }, site.Sql("SELECT IsShow FROM Web_SearchKey WHERE Name LIKE '测试词%'"));
	}

	/// <summary>The sitemap lists the shop's pages, the data cache is cleared, the space view lists folders.</summary>
	[Fact]
	public void Maintenance()
	{
		var b = Page("System_SiteMap_Operate.aspx");
		// Generating writes sitemaptmp.xml in the web folder, which must link product pages.
		Assert.Contains("站点地图生成成功", b.Post("btnCreate"));
		Assert.Contains("product.aspx?id=", WebFile("sitemaptmp.xml"));
		var cache = Path.Combine(site.Web, "template", "datacache", "default");
		// Creates the default data cache folder so the clear has something to remove, whatever
		// earlier runs left.
		Directory.CreateDirectory(cache);
		b.Get("weblogin/System_Cache_Clear.aspx");
		// The clear removes the folder itself, not only its files.
		Assert.False(Directory.Exists(cache));
		// The space view lists the weblogin folder in a table cell.
		Assert.Matches("weblogin\\s*</td>", b.Get("weblogin/Other_Space_View.aspx"));
	}

	/// <summary>Integration settings are stored in config/*.config and shown again.</summary>
	[Fact]
	public void IntegrationSettings()
	{
		var b = Page("System_Api_Operate.aspx");
		// On this page txtCount and txtStyle carry the key and the secret.
		b.Post("btnAdd", ("txtPath", "http://bbs.example.com/"), ("txtCount", "KEY1"), ("txtStyle", "SEC1"));
		// The file holds one line of $-separated values: key, secret, 0 and path, in that order
		// rather than the form's order.
		Assert.Equal("KEY1$SEC1$0$http://bbs.example.com/", WebFile("config/ApiConfig.config"));
		b.Get("weblogin/System_Union_Operate.aspx");
		b.Post("btnAdd", ("txtPath", "http://union.example.com/"), ("txtStyle", "U100"));
		b.Get("weblogin/System_CC_Operate.aspx");
		b.Post("btnAdd", ("txt_CCvmsID", "CC42"), ("cbIsUsed", "on"));
		b.Get("weblogin/System_WDGJApi_Operate.aspx");
		b.Post("btnReg", ("txtWDGJCode", "WD9"), ("cbIsUsed", "on"));
		// The posted code followed by 1, with the box checked.
		Assert.Equal("WD9$1", WebFile("config/WDGJ_Config.config"));
		// The union and CC settings saved earlier show again on a fresh load of their pages.
		Assert.Contains("U100", b.Get("weblogin/System_Union_Operate.aspx"));
		Assert.Contains("CC42", b.Get("weblogin/System_CC_Operate.aspx"));
		Assert.Contains("开通统计", b.Get("weblogin/System_Wss_Api.aspx"));
		foreach (var (page, value) in new[] { ("System_Api_Operate.aspx", "KEY1"), ("System_CC_Operate.aspx", "CC42"), ("System_WDGJApi_Operate.aspx", "WD9") })
			Assert.DoesNotContain(value, site.NewBrowser().Get("weblogin/" + page));	// a visitor without login neither sees nor changes them
		// A visitor without login posts a new key; the file must still hold the admin's values.
		var visitor = site.NewBrowser();
		visitor.Get("weblogin/System_Api_Operate.aspx");
		visitor.Post("btnAdd", ("txtPath", "http://other.example.com/"), ("txtCount", "KEY2"), ("txtStyle", "SEC2"));
		Assert.Equal("KEY1$SEC1$0$http://bbs.example.com/", WebFile("config/ApiConfig.config"));
	}

	/// <summary>Live-chat account in kft.config and the generated chat script; the shop shows the chat while it is enabled.</summary>
	[Fact]
	public void LiveChat()
	{
		var b = Page("Kft_Kft_Api.aspx");
		b.Post("btnAdd", ("txtCount", "shop88"), ("txtStyle", "3"), ("cbIsUsed", "on"));
		// Stored as account, style and 1, separated by $, with the box checked.
		Assert.Equal("shop88$3$1", WebFile("kft.config"));
		Assert.Contains("shop88", b.Get("weblogin/Kft_Kft_Api.aspx"));
		b.Get("weblogin/Tool_Kft_CreateCode.aspx");
		// Generates weblogin/js/kftcode.js.
		b.Post("btnReg");
		Assert.Contains("kft.js", WebFile("weblogin/js/kftcode.js"));
		// Extracts each http URL ending in .css, .gif or .js, stopping at quotes and parentheses,
		// fetches each with a new HttpClient and counts the successful ones; exactly five must
		// load, so the test needs network access.
		Assert.Equal(5, Regex.Matches(WebFile("weblogin/js/kftcode.js"), @"http[^'()]+?\.(css|gif|js)\b").Count(m => new HttpClient().GetAsync(m.Value).Result.IsSuccessStatusCode));
		Assert.Contains("weblogin/js/kftcode.js", b.Get("weblogin/Tool_Kft_CreateCode.aspx"));
		var shop = site.NewBrowser();
		// The storefront embeds chat links that carry the account and style as arg and style.
		Assert.Contains("kf.web08.net/kf.php?arg=shop88&style=3", shop.Get("index.aspx"));
		Assert.Contains("kf.web08.net/company.php?arg=shop88&style=3", shop.Html);
		b.Get("weblogin/Kft_Kft_Api.aspx");
		// Posting an empty cbIsUsed disables the chat; the same visitor then gets a page without
		// the chat host.
		b.Post("btnAdd", ("txtCount", "shop88"), ("txtStyle", "3"), ("cbIsUsed", ""));
		Assert.DoesNotContain("kf.web08.net", shop.Get("index.aspx"));
	}

	/// <summary>The plug-ins in bin, two custom deliveries and their areas with fees, which the checkout then offers.</summary>
	[Fact]
	public void Deliveries()
	{
		var b = Page("System_Delivery_Manage.aspx");
		// Uninstalls the Self plug-in; the manage page then shows it as not installed.
		Click(b, "btnUnload", "Self");
		Assert.Contains("未安装", b.Html);
		Click(b, "btnAdd", "Self");
		// The installed name ends with a space and is compared exactly.
		Assert.Equal("上门自提 ", Q("SELECT Name FROM Web_Delivery WHERE DllName = 'Self'"));
		b.Get("weblogin/System_Delivery_Manage.aspx");
		// LinkButton1 on Self sets IsCOD to 1.
		Click(b, "LinkButton1", "Self");
		Assert.Equal("1", Q("SELECT IsCOD FROM Web_Delivery WHERE DllName = 'Self'"));
		// The third entry repeats the first name with another dll name and must be refused.
		foreach (var (n, d) in new[] { ("测试快递甲", "TESTA"), ("测试快递乙", "TESTB"), ("测试快递甲", "TESTC") })
		{
			b.Get("weblogin/System_Delivery_Defined.aspx");
			b.Post("btn_Add", ("tb_Name", n), ("tb_DllName", d), ("tb_FirstWeight", "1"), ("tb_FirstWeightFee", "10"), ("tb_SecondWeight", "0.5"), ("tb_SecondWeightFee", "2"), ("tb_MaxMoney", "0"));
		}
		Assert.Contains("该配送方式名称已存在", b.Html);
		// Custom plug-ins are stored with a CUSTOM_ prefix; Expand holds three zeros followed by
		// the posted first weight, first fee, second weight, second fee and max money,
		// 1,10,0.5,2,0.
		Assert.Equal("0,0,0,1,10,0.5,2,0", Q("SELECT Expand FROM Web_Delivery WHERE DllName = 'CUSTOM_TESTA'"));
		Assert.Contains("测试快递乙", b.Get("weblogin/System_Delivery_Manage.aspx"));
		b.Get("weblogin/System_DeliveryArea_Manage.aspx?dllname=CUSTOM_TESTB");
		// Opens the add form, which asks for the first-weight fee.
		Click(b, "btnAdd");
		Assert.Contains("首重费用", b.Html);
		// Moves area 3 into the chosen list of the new delivery area.
		b.Post("btnMoveRight", ("Area_1", "3"));
		// A non-number, 十, in the fee list is refused with 请输入整数; the same post with 10 is then
		// stored.
		Assert.Contains("请输入整数", b.Post("btnAdd", ("txtName", "测试华南"), ("txtDescription", "广东"), ("query", "1,十,0.5,2,0")));
		b.Post("btnAdd", ("txtName", "测试华南"), ("txtDescription", "广东"), ("query", "1,10,0.5,2,0"));
		var area = Q("SELECT ID FROM Web_DeliveryArea WHERE Name = '测试华南'");
		// QueryArray keeps the posted list as it is.
		Assert.Equal("1,10,0.5,2,0", Q($"SELECT QueryArray FROM Web_DeliveryArea WHERE ID = {area}"));
		Assert.Equal("3", Q($"SELECT AreaID FROM Web_DeliveryAreaList WHERE DeliveryAreaID = {area}"));
		var shop = site.NewBrowser();
		// The checkout's delivery list for area 7 includes 测试快递乙.
		Assert.Contains("测试快递乙", shop.Get("cartstep.aspx?act=getDelivery&areaId=7"));
		// The fee endpoint for 1,10,0.5,2,0 answers with 10.00 in its text.
		Assert.Contains("10.00", shop.Get("cartstep.aspx?act=calcFee&dllname=CUSTOM_TESTB&query=1,10,0.5,2,0"));
		b.Get("weblogin/System_DeliveryArea_Manage.aspx?dllname=CUSTOM_TESTB");
		Assert.Contains("广东省", b.Html);
		Click(b, "btnDel", area);
		Assert.Empty(site.Sql($"SELECT ID FROM Web_DeliveryArea WHERE ID = {area}"));
	}

	/// <summary>The payment plug-in is uninstalled, installed again (twice is refused) and set up.</summary>
	[Fact]
	public void Payments()
	{
		var b = Page("System_Payment_Manage.aspx");
		// Uninstalls the payment plug-in by its dll name; the page then shows it as not installed.
		Click(b, "btnDel", "TenpayNew");
		Assert.Contains("未安装", b.Html);
		Click(b, "btnAdd", "TenpayNew");
		// A second install of the same plug-in is refused with 该支付方式已安装.
		Assert.Contains("该支付方式已安装", Click(b, "btnAdd", "TenpayNew"));
		// The btnEdit link button opens the setup form with its 客户号 field; the btnEdit post below
		// submits it.
		Click(b, "btnEdit", "TenpayNew");
		Assert.Contains("客户号", b.Html);
		// query carries the plug-in's settings as a comma-separated list, stored verbatim in
		// QueryArray.
		b.Post("btnEdit", ("txtName", "财付通在线支付"), ("txtDescription", "测试用财付通付款"), ("query", "1900000109,0123456789abcdef,images/tenpay.gif"));
		Assert.Equal("1900000109,0123456789abcdef,images/tenpay.gif", Q("SELECT QueryArray FROM Web_Payment WHERE DllName = 'TenpayNew'"));
		Assert.Contains("测试用财付通付款", b.Get("weblogin/System_Payment_Manage.aspx"));
	}
}

/// <summary>A tiny SMTP server standing in for the mail host of the shop's mail settings: it keeps every message.</summary>
sealed class SmtpSink
{
	/// <summary>
	/// Port 0 lets the system choose a free loopback port; Port reads back the chosen one once the
	/// listener has started.
	/// </summary>
	readonly TcpListener listener = new(IPAddress.Loopback, 0);
	/// <summary>
	/// Raw text of every DATA block received, headers and body; locked on itself because the accept
	/// thread adds while tests read.
	/// </summary>
	readonly List<string> mails = new();
	public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

	public SmtpSink()
	{
		// Started in the constructor, before Port is read and before MailToSink posts it.
		listener.Start();
		// One background thread accepts and serves connections one at a time, so a second client
		// waits until the first session ends; an IOException from a dropped connection ends only
		// that session, and IsBackground lets the process exit with the loop still running.
		new Thread(() => { while (true) try { Session(listener.AcceptTcpClient()); } catch (IOException) { } }) { IsBackground = true }.Start();
	}

	void Session(TcpClient c)
	{
		using var s = c.GetStream();
		// Latin1 maps each byte to one char and back, so 8-bit message bytes pass through
		// unchanged and base64 bodies decode intact.
		var r = new StreamReader(s, Encoding.Latin1);
		// SMTP lines end in CRLF; AutoFlush sends each reply at once, since the client waits for
		// it before its next command.
		var w = new StreamWriter(s, Encoding.Latin1) { NewLine = "\r\n", AutoFlush = true };
		// The greeting the client waits for before its first command.
		w.WriteLine("220 sink");
		// Reads commands until the client closes the connection; after QUIT the loop keeps reading
		// until then.
		for (string l; (l = r.ReadLine()) != null;)
		{
			if (l.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
			{
				w.WriteLine("354 go");
				var m = new StringBuilder();
				// Collects lines up to the lone "." that ends the message, restoring CRLF line
				// ends; leading dots are kept as sent.
				for (string d; (d = r.ReadLine()) != null && d != ".";) m.Append(d).Append("\r\n");
				lock (mails) mails.Add(m.ToString());
			}
			w.WriteLine(l.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase) ? "221 bye" : l.StartsWith("DATA", StringComparison.OrdinalIgnoreCase) ? "250 queued" : "250 ok");
		}
	}

	/// <summary>The decoded body of the last mail to an address.</summary>
	public string Body(string to)
	{
		string mail;
		// Newest message with a line that starts with "To:" and contains the address; Multiline
		// makes ^ match at every line start, body lines included.
		lock (mails) mail = mails.LastOrDefault(m => Regex.IsMatch(m, "^To:.*" + Regex.Escape(to), RegexOptions.Multiline));
		// Fails the test when no mail to the address arrived.
		Assert.NotNull(mail);
		// Splits headers from body at the first blank line.
		var parts = mail.Split("\r\n\r\n", 2);
		// If base64 appears anywhere in the headers, the body is joined across lines and decoded
		// as UTF-8; otherwise it is returned raw, with any other transfer encoding left undecoded.
		return parts[0].Contains("base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(parts[1].Replace("\r\n", ""))) : parts[1];
	}
}
