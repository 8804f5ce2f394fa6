/*
 * Drives the back office of the running site through a signed-in browser for site messages, online
 * service tools, the IP blacklist, dictionary codes, votes, call records and reports, then checks
 * each result against rows read back with SQL or against what the shop serves. Every test shares
 * one site fixture through the "site" collection, so rows written by one test stay visible to the
 * others. Seed therefore writes its members and orders only once, and the report figures assume
 * exactly that seed. Failed input is checked through the alert text the page returns.
 */
using System.Text.Json;
using Xunit;

namespace BrineRio.Tests;

/// <summary>Back office: site messages, service tools, IP blacklist, menus, votes, call records, reports.</summary>
[Collection("site")]
public class AdminToolsTests(Site site)
{
	/// <summary>
	/// Each call signs in with a fresh browser, so every page opened this way has its own admin
	/// session.
	/// </summary>
	Browser Page(string page) { var b = site.Admin(); b.Get("weblogin/" + page); return b; }
	/// <summary>
	/// Returns the first value the query yields, or null when it yields no rows.
	/// </summary>
	string Q(string sql) => site.Sql(sql).FirstOrDefault();
	/// <summary>
	/// Posts back the current form as a WebForms link button would, naming it in __EVENTTARGET;
	/// several ids go comma-joined in CheckedIDS, and it is empty by default.
	/// </summary>
	static string Click(Browser b, string linkButton, string ids = "") => b.Post(null, ("__EVENTTARGET", linkButton), ("CheckedIDS", ids));
	/// <summary>
	/// Gives the text of the first alert('...') in the response, or an empty string when there is
	/// none, because a failed match yields an empty group value.
	/// </summary>
	static string Alert(string html) => System.Text.RegularExpressions.Regex.Match(html, @"alert\('([^']*)'\)").Groups[1].Value;

	/// <summary>Members a6zhao (3 orders, 2019) and a6qian (none) and one guest order, placed for the reports.</summary>
	void Seed()
	{
		// Read only for its side effect, before any row is written.
		_ = site.Installed;
		// The fixture is shared, so whichever of SiteMessages and the report tests runs later
		// finds a6zhao and returns, keeping a6zhao at 3 orders and 4 orders in all.
		if (Q("SELECT COUNT(*) FROM Web_User WHERE Name = 'a6zhao'") != "0") return;
		// Both members are in area 3 and joined on 2019-02-01 and 2019-02-02, the range
		// MemberReports counts by area.
		site.Sql("INSERT INTO Web_User (Name, Password, GroupID, AreaID, Sex, RegDate) VALUES ('a6zhao', 'x', 2, 3, 1, '2019-02-01')");
		site.Sql("INSERT INTO Web_User (Name, Password, GroupID, AreaID, Sex, RegDate) VALUES ('a6qian', 'x', 2, 3, 2, '2019-02-02')");
		// Figures the reports expect: a6zhao's March orders 100.50 + 200 = 300.50, all three
		// 350.50; March 380.5 with the guest order; July 50; all four 430.50; 2019-03-15 alone 200
		// + 80 = 280.
		foreach (var (n, u, p, d) in new[] { ("A6001", "a6zhao", "100.50", "2019-03-01 10:00"), ("A6002", "a6zhao", "200", "2019-03-15 12:00"), ("A6003", "a6zhao", "50", "2019-07-01 09:00"), ("A6004", "", "80", "2019-03-15 18:00") })
		{
			// An empty UserName marks the guest order, which MemberReports counts as lblNonOrder.
			site.Sql($"INSERT INTO Web_Order (Number, UserName, Price, Date, Delivery, Payment, StatusID) VALUES ('{n}', '{u}', {p}, '{d}', 'A6Post', 'A6Pay', 1)");
			// Each order has one line of the same product, so the product reports show 4 units
			// worth 430.50.
			site.Sql($"INSERT INTO Web_OrderProduct (OrderNumber, ProductID, Name, Count, OrderPrice, Date, UserName) VALUES ('{n}', 0, 'A6报表商品', 1, {p}, '{d}', '{u}')");
		}
	}

	/// <summary>The admin sends messages to members (an unknown member is refused); the member centre reads these rows.</summary>
	[Fact]
	public void SiteMessages()
	{
		// Recipients must be existing members, so the seeded ones are needed.
		Seed();
		var b = Page("Others_Msg_Operate.aspx");
		Assert.Equal("请输入接收会员和标题！", Alert(b.Post("btnSave", ("txtMsgTo", ""), ("txtTitle", "x"))));
		Assert.Equal("会员 nobody 不存在！", Alert(b.Post("btnSave", ("txtMsgTo", "nobody"), ("txtTitle", "x"))));
		foreach (var (to, title) in new[] { ("a6zhao", "A6满减通知"), ("a6qian", "A6发货通知") })
		{
			b.Get("weblogin/Others_Msg_Operate.aspx");
			Assert.Contains("操作成功", b.Post("btnSave", ("txtMsgTo", to), ("txtTitle", title), ("txtContent", title + "内容")));
		}
		// The sender is stored as the signed-in admin's name.
		Assert.Equal("admin", Q("SELECT SendName FROM Web_UserMsg WHERE MsgTo = 'a6zhao' AND IsDel = 0"));
		b.Get("weblogin/Others_Msg_Manage.aspx");
		var html = b.Post("btnSearch", ("txtMsgTo", "a6qian"));
		Assert.Contains("A6发货通知", html);
		Assert.DoesNotContain("A6满减通知", html);
		Click(b, "btnDel", Q("SELECT id FROM Web_UserMsg WHERE MsgTo = 'a6qian'"));
		Assert.Empty(site.Sql("SELECT id FROM Web_UserMsg WHERE MsgTo = 'a6qian'"));
	}

	/// <summary>Online service tools: added at the end of the order, moved, switched off (the shop shows only the others), deleted.</summary>
	[Fact]
	public void OnlineTools()
	{
		var b = Page("Other_OnlineTool_Operate.aspx");
		// An empty name is refused even with a type and a number given.
		Assert.Equal("请输入名称、号码并选择类型！", Alert(b.Post("btnSave", ("txtName", ""), ("ddlToolType", "qq"), ("txtToolNumber", "1"))));
		foreach (var (n, t) in new[] { ("A6售前", "qq"), ("A6售后", "ww") })
		{
			b.Get("weblogin/Other_OnlineTool_Operate.aspx");
			b.Post("btnSave", ("txtName", n), ("ddlToolType", t), ("txtToolNumber", n + "号"));
		}
		string a = Q("SELECT id FROM Web_OnlineTool WHERE Name = 'A6售前'"), c = Q("SELECT id FROM Web_OnlineTool WHERE Name = 'A6售后'");
		// The second tool's OrderID is one above the first's, so new tools are appended at the
		// end.
		int oa = int.Parse(Q($"SELECT OrderID FROM Web_OnlineTool WHERE id = {a}")), oc = int.Parse(Q($"SELECT OrderID FROM Web_OnlineTool WHERE id = {c}"));
		Assert.Equal(oa + 1, oc);
		b.Get("weblogin/Other_OnlineTool_Manage.aspx");
		Click(b, "btnDown", c);	// the list runs by OrderID descending: the later one moves below the earlier
		// Moving down swaps places: c takes a's former OrderID.
		Assert.Equal(oa.ToString(), Q($"SELECT OrderID FROM Web_OnlineTool WHERE id = {c}"));
		b.Get("weblogin/Other_OnlineTool_Operate.aspx?id=" + a);
		b.Post("btnSave", ("cbIsAct", ""));	// an empty value is an unticked box
		Assert.Equal("0", Q($"SELECT IsAct FROM Web_OnlineTool WHERE id = {a}"));
		Assert.Contains("旺旺", b.Get("weblogin/Other_OnlineTool_Manage.aspx"));
		var shop = site.NewBrowser();
		// The storefront loads the floating service panel as a script from js_floatqq.aspx.
		Assert.Contains("<script src='/js_floatqq.aspx'>", shop.Get("index.aspx"));
		Assert.Contains("A6售后 <a href='http://amos1.taobao.com/msg.ww?v=2&uid=A6售后号", shop.Get("js_floatqq.aspx"));
		// Only active tools are rendered: a was switched off, c still shows with its ww link.
		Assert.DoesNotContain("A6售前", shop.Html);
		Click(b, "btnDel", c);
		Assert.Empty(site.Sql($"SELECT id FROM Web_OnlineTool WHERE id = {c}"));
	}

	/// <summary>A blacklisted address range sees the blacklist text on the storefront and the back office.</summary>
	[Fact]
	public void BlackIP()
	{
		var b = Page("Other_BlackIP_Operate.aspx");
		Assert.Equal("请输入正确的起止IP和提示内容！", Alert(b.Post("btnSave", ("txtStart", ""), ("txtEnd", "10.7.7.9"), ("txtContent", "x"))));
		foreach (var (s, e) in new[] { ("10.7.7.1", "10.7.7.9"), ("10.7.6.1", "10.7.6.9") })
		{
			b.Get("weblogin/Other_BlackIP_Operate.aspx");
			b.Post("btnSave", ("txtStart", s), ("txtEnd", e), ("txtStartTime", "2024-01-01"), ("txtContent", "A6禁止访问" + s));
		}
		var http = new HttpClient { BaseAddress = new Uri(site.Url) };
		http.DefaultRequestHeaders.Add("X-Forwarded-For", "10.7.7.5");
		// The whole body is the matching range's text, the first range's and not the second's.
		Assert.Equal("A6禁止访问10.7.7.1", http.GetStringAsync("index.aspx").Result);
		Assert.Equal("A6禁止访问10.7.7.1", http.GetStringAsync("weblogin/Login.aspx").Result);
		b.Get("weblogin/Other_BlackIP_Manage.aspx");
		// Both ranges go in one postback; once they are gone the home page renders normally again.
		Click(b, "btnDel", string.Join(",", site.Sql("SELECT id FROM Web_BlackIP WHERE Start LIKE '10.7.%'")));
		Assert.Contains("数码产品", http.GetStringAsync("index.aspx").Result);
	}

	/// <summary>A dictionary category with two codes; codes marked not deletable stay.</summary>
	[Fact]
	public void MenusAndCodes()
	{
		var b = Page("Other_MenuCategory_Manage.aspx");
		Click(b, "btnAdd");
		b.Post("btnAddSubmit", ("txtCodeAdd", "A6Color"), ("txtNameAdd", "A6颜色"), ("ddlIsDelAdd", "1"), ("txtDescAdd", "商品颜色"));
		Click(b, "btnDel", Q("SELECT ID FROM Web_MenuCategory WHERE Code = 'Sex'"));	// 不可删除
		Assert.Equal("1", Q("SELECT COUNT(*) FROM Web_MenuCategory WHERE Code = 'Sex'"));
		b.Get("weblogin/Other_Menu_Manage.aspx");
		Click(b, "btnAdd");
		// An empty menu name is refused before anything is stored.
		Assert.Equal("菜单名称不能为空", Alert(b.Post("btnAddSubmit", ("txtNameAdd", ""), ("txtCodeAdd", "x"), ("txtOrderIDAdd", "1"), ("ddlCategoryAdd", "A6Color"))));
		foreach (var (code, name) in new[] { ("red", "红色"), ("blue", "蓝色") })
		{
			Click(b, "btnAdd");
			// red is stored with IsDel 0 and blue with 1; the delete at the end shows that only
			// red stays.
			b.Post("btnAddSubmit", ("txtNameAdd", name), ("txtCodeAdd", code), ("txtOrderIDAdd", "1"), ("ddlCategoryAdd", "A6Color"), ("ddlIsDelAdd", code == "red" ? "0" : "1"));
		}
		// Ordered by Code, so blue comes before red.
		Assert.Equal("blue,red", string.Join(",", site.Sql("SELECT Code FROM Web_Menu WHERE MenuCategoryCode = 'A6Color' ORDER BY Code")));
		Click(b, "btnEdit", Q("SELECT ID FROM Web_Menu WHERE MenuCategoryCode = 'A6Color' AND Code = 'blue'"));
		// Only the name is posted, renaming blue to 深蓝.
		b.Post("btnEditSubmit", ("txtNameAdd", "深蓝"));
		Assert.Contains("深蓝", b.Post("btnSearch", ("ddlCategory", "A6Color")));
		Click(b, "btnDel", string.Join(",", site.Sql("SELECT ID FROM Web_Menu WHERE MenuCategoryCode = 'A6Color'")));
		Assert.Equal("红色", Q("SELECT Name FROM Web_Menu WHERE MenuCategoryCode = 'A6Color'"));
	}

	/// <summary>Votes with their options; editing keeps the counts of options that stay.</summary>
	[Fact]
	public void Votes()
	{
		var b = Page("Other_Vote_Operate.aspx");
		// A single option is refused.
		Assert.Equal("请输入标题和至少两个选项！", Alert(b.Post("btnSave", ("txtTitle", "A6只有一项"), ("txtStartDate", "2024-01-01"), ("txtEndDate", "2030-12-31"), ("txtOptions", "红"))));
		foreach (var t in new[] { "A6喜欢的颜色", "A6从哪里知道本店" })
		{
			b.Get("weblogin/Other_Vote_Operate.aspx");
			// Options are entered one per line.
			b.Post("btnSave", ("txtTitle", t), ("txtStartDate", "2024-01-01"), ("txtEndDate", "2030-12-31"), ("txtOptions", "甲\n乙\n丙"));
		}
		string v = Q("SELECT id FROM Web_Vote WHERE Title = 'A6喜欢的颜色'");
		// Votes are set straight in the table so the edit below shows whether counts survive.
		site.Sql($"UPDATE Web_VoteOption SET Count = 5 WHERE VoteId = {v} AND Name = '乙'");
		b.Get("weblogin/Other_Vote_Operate.aspx?id=" + v);
		b.Post("btnSave", ("txtOptions", "红\n乙"));
		// The new list 红, 乙 keeps 乙 at 5, adds 红 at 0, drops 甲 and 丙, and orders options by their
		// new lines.
		Assert.Equal("红:0,乙:5", string.Join(",", site.Sql($"SELECT Name + ':' + LTRIM(STR(Count)) FROM Web_VoteOption WHERE VoteId = {v} ORDER BY OrderId")));
		Assert.Contains("A6从哪里知道本店", b.Get("weblogin/Other_Vote_Manage.aspx"));
		Click(b, "btnDel", v);
		// Deleting a vote removes its options as well.
		Assert.Empty(site.Sql($"SELECT id FROM Web_VoteOption WHERE VoteId = {v}"));
	}

	/// <summary>Call records are logged, dealt with and found by status.</summary>
	[Fact]
	public void CallRecords()
	{
		var b = Page("TelphoneRecord_TelRecord_Operate.aspx");
		Assert.Equal("请输入主题和电话！", Alert(b.Post("btnSave", ("txtTelTitle", "x"), ("txtTelephone", ""))));
		// The apostrophe in O'Neil checks that quotes are stored as typed.
		foreach (var (t, u) in new[] { ("A6咨询发货", "王先生"), ("A6投诉配送", "O'Neil") })
		{
			b.Get("weblogin/TelphoneRecord_TelRecord_Operate.aspx");
			b.Post("btnSave", ("txtTelTitle", t), ("txtTelUser", u), ("txtTelephone", "13900000001"), ("txtContent", t), ("ddlDealStatus", "0"));
		}
		string id = Q("SELECT id FROM Web_TelRecord WHERE TelTitle = 'A6投诉配送'");
		b.Get("weblogin/TelphoneRecord_TelRecord_Operate.aspx?id=" + id);
		// Only the status and remark are posted; status 2 is the one searched for below.
		b.Post("btnSave", ("ddlDealStatus", "2"), ("txtRemark", "已回电 O'Neil"));
		Assert.Equal("2|admin|O'Neil|已回电 O'Neil", Q($"SELECT LTRIM(STR(DealStatus)) + '|' + ListenUser + '|' + TelUser + '|' + Remark FROM Web_TelRecord WHERE id = {id}"));	// quotes as typed
		b.Get("weblogin/TelphoneRecord_TelRecord_Manage.aspx");
		// Searching by title prefix and status 2 finds only the record dealt with.
		var html = b.Post("btnSearch", ("txtTitle", "A6"), ("ddlDeakStatus", "2"));
		Assert.Contains("A6投诉配送", html);
		Assert.DoesNotContain("A6咨询发货", html);
		Assert.Contains("A6投诉配送", b.Post("btnSearch", ("txtName", "O'Neil"), ("ddlDeakStatus", "4")));	// a quote in the caller's name
		Click(b, "btnDel", id);
		Assert.Empty(site.Sql($"SELECT id FROM Web_TelRecord WHERE id = {id}"));
	}

	/// <summary>Sales by member, the year chart by month and the month chart by day, from the orders placed.</summary>
	[Fact]
	public void SaleAndOrderReports()
	{
		Seed();
		var b = Page("Report_Sale_Count.aspx");
		// "a6" matches both members; within March a6zhao has 2 orders totalling 300.50, the guest
		// order is left out and a6qian has none.
		var html = b.Post("btnConfirm", ("txtUserID", "a6"), ("txtStartDate", "2019-03-01"), ("txtEndDate", "2019-03-31"));
		Assert.Contains("a6zhao</td><td>2</td><td>300.50</td>", html);
		// Exporting the checked member repeats the same total.
		Assert.Contains("300.50", b.Post(null, ("__EVENTTARGET", "btnExPort"), ("CheckedIDS", Q("SELECT ID FROM Web_User WHERE Name = 'a6zhao'"))));
		b.Get("weblogin/Report_Sale_Manage.aspx");
		// The search links to the chart data feed for that year.
		Assert.Contains("Report_Sale_Date.aspx?Year=2019", b.Post("btnSearch", ("DropDownList1", "2019")));
		var year = JsonDocument.Parse(b.Get("weblogin/Report_Sale_Date.aspx?Year=2019")).RootElement;
		var bars = year.GetProperty("elements")[0].GetProperty("values");
		// One bar per month: index 2 is March at 100.50 + 200 + 80 = 380.5, and index 6 is July at
		// 50.
		Assert.Equal(380.5, bars[2].GetProperty("top").GetDouble());
		Assert.Equal(50, bars[6].GetProperty("top").GetDouble());
		// The axis maximum is the year total times 4/3, 430.5 * 4 / 3 = 574, compared to 3
		// decimals.
		Assert.Equal(430.5 * 4 / 3, year.GetProperty("y_axis").GetProperty("max").GetDouble(), 3);
		b.Get("weblogin/Report_Order_Count.aspx");
		// Year and month are joined without a leading zero.
		Assert.Contains("Report_Order_Manage.aspx?Year=2019-3", b.Post("btnSearch", ("DropDownList1", "2019"), ("DropDownList2", "3")));
		var days = JsonDocument.Parse(b.Get("weblogin/Report_Order_Manage.aspx?Year=2019-3")).RootElement.GetProperty("elements")[0].GetProperty("values");
		Assert.Equal(31, days.GetArrayLength());
		// March has 31 daily bars; index 14 is the 15th, at 200 + 80 = 280.
		Assert.Equal(280, days[14].GetProperty("top").GetDouble());
		// a month without orders: no bars
		Assert.Equal(0, JsonDocument.Parse(b.Get("weblogin/Report_Order_Manage.aspx?Year=2019-2")).RootElement.GetProperty("elements")[0].GetProperty("values").GetArrayLength());
	}

	/// <summary>Member figures match the members and orders in the database; members by area; members by orders.</summary>
	[Fact]
	public void MemberReports()
	{
		Seed();
		var html = Page("Report_Member_Count.aspx").Html;
		// Each figure must match a count taken straight from the database: all members, member
		// orders and guest orders.
		Assert.Contains($"id=\"lblTotalMember\">{Q("SELECT COUNT(*) FROM Web_User")}<", html);
		Assert.Contains($"id=\"lblTotalOrder\">{Q("SELECT COUNT(*) FROM Web_Order WHERE UserName <> ''")}<", html);
		Assert.Contains($"id=\"lblNonOrder\">{Q("SELECT COUNT(*) FROM Web_Order WHERE UserName = ''")}<", html);
		var b = Page("Report_MemberCount_Count.aspx");
		html = b.Post("btnConfirm", ("txtStartDate", "2019-02-01"), ("txtEndDate", "2019-02-02"));
		// Both seeded members fall in the range and are listed under 广东省.
		Assert.Contains("广东省</td><td>2</td>", html);
		// a6sun joins at 23:30 on the end day, so the count rises to 3 only if the end date covers
		// the whole day.
		site.Sql("INSERT INTO Web_User (Name, Password, GroupID, AreaID, Sex, RegDate) VALUES ('a6sun', 'x', 2, 3, 1, '2019-02-02 23:30')");
		b.Get("weblogin/Report_MemberCount_Count.aspx");
		Assert.Contains("广东省</td><td>3</td>", b.Post("btnConfirm", ("txtStartDate", "2019-02-01"), ("txtEndDate", "2019-02-02")));	// joined in the end day's last hour
		// With no date range a6zhao shows all 3 orders and 350.50.
		Assert.Contains("a6zhao</td><td>3</td><td>350.50", Page("Report_Member_Manage.aspx").Html);
	}

	/// <summary>Products, delivery and payment methods ranked from the orders; the export page.</summary>
	[Fact]
	public void ProductDeliveryPaymentReports()
	{
		Seed();
		// All four order lines rank the one product: 4 units, 430.50.
		Assert.Contains("A6报表商品</td><td>4</td><td>430.50", Page("Report_Product_Count.aspx").Html);
		Assert.Contains("A6报表商品</td><td>4</td><td>0</td><td>0%", Page("Report_Product_Manage.aspx").Html);
		Assert.Contains("A6Post</td><td>4</td>", Page("Report_Delivery_Count.aspx").Html);
		var b = Page("Report_Payment_Count.aspx");
		Assert.Contains("A6Pay</td><td>4</td>", b.Html);
		// The export posts back and returns the same ranking row.
		Assert.Contains("A6Pay</td><td>4</td>", b.Post("btnOutput"));
	}
}
