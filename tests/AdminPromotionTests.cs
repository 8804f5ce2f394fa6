/*
 * Drives the back-office promotion pages with an admin browser from the shared Site fixture, then
 * checks the rows they leave through SQL and what the storefront shows to fresh browsers or newly
 * registered members. Page, Q, Click and Member are shared helpers; FillCheckout and OrderNumber
 * let the coupon and package tests place a real order through the cart steps. Each test uses its
 * own name prefix (J56 to J63, jNN users), so its name-based queries match only its own rows in
 * the shared database. Many steps depend on order: a postback that picks a product, a coupon or a
 * price tier must come before the save that reads it.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

/// <summary>Back office promotions: activities, bundles, coupons, cards and packages, group buys, guides, snatch
/// auctions, wholesale; the shop shows them and a coupon and a package take effect in an order.</summary>
[Collection("site")]
public class AdminPromotionTests(Site site)
{
	/// <summary>
	/// Returns a new admin browser already on the page, so the caller's next Post submits that
	/// page's form.
	/// </summary>
	Browser Page(string page) { var b = site.Admin(); b.Get("weblogin/" + page); return b; }
	/// <summary>
	/// First value of the first row, or null when the query yields no rows.
	/// </summary>
	string Q(string sql) => site.Sql(sql).FirstOrDefault();
	/// <summary>
	/// Posts the current form as a link-button postback: __EVENTTARGET names the button and
	/// CheckedIDS carries the comma-separated row ids that the list's checkboxes would post; ids
	/// stays empty for buttons that need none.
	/// </summary>
	static string Click(Browser b, string linkButton, string ids = "") => b.Post(null, ("__EVENTTARGET", linkButton), ("CheckedIDS", ids));

	/// <summary>
	/// Registers a new shopper through the registration form; callers then use the returned browser
	/// as that member in the shop.
	/// </summary>
	Browser Member(string name)
	{
		var b = site.NewBrowser();
		b.Get("register.aspx");
		b.Submit("regForm", ("txtUID", name), ("txtEmail", name + "@example.com"), ("txtPass01", "secret1"));
		return b;
	}

	/// <summary>A member's cart with product 2 (2999), self pickup and Tenpay, ready for cartend.aspx.</summary>
	static void FillCheckout(Browser b)
	{
		// The cart steps run in this order: buy, address form, then delivery and payment form;
		// callers finish with a PostTo of cartend.aspx or a Submit of orderForm on cartstep.aspx.
		b.Get("cart.aspx?act=buy&id=2&count=1");
		b.Get("cartstep.aspx?act=getCurrentAddr");
		b.Post(null, ("txtName", "张三"), ("rsex", "1"), ("area_nation", "1"), ("area_province", "-1"), ("area_city", "-1"), ("area_county", "-1"), ("txtAddress", "长安街1号"), ("txtMoblie", "13800000000"));
		b.Get("cartstep.aspx?act=getPayAndDly");
		b.Post(null, ("delivery", "Self"), ("paymethod", "TenpayNew"));
	}

	/// <summary>
	/// The digits after the first "orderid=" in the page, or an empty string when there are none,
	/// in which case later lookups by number find nothing.
	/// </summary>
	static string OrderNumber(string html) => Regex.Match(html, @"orderid=(\d+)").Groups[1].Value;

	/// <summary>A good save shows the success page and nothing after it (no failure alert from the caller's catch).</summary>
	static void Saved(string html) => Assert.True(html.Contains("操作成功！") && !html.Contains("alert("), html);

	/// <summary>Activities with a bound product, a gift, a coupon and score; a start after the end is refused; the shop shows them.</summary>
	[Fact]
	public void Activities()
	{
		var b = Page("Promotions_Activity_Operate.aspx");
		// A fresh form already shows the name validator text.
		Assert.Contains("请输入活动名称", b.Html);
		// The date check refuses the form before anything is saved.
		Assert.Contains("开始时间不能大于结束时间", b.Post("btnAdd", ("txtName", "J56错"), ("txtStartDate", "2030-01-01"), ("txtEndDate", "2020-01-01")));
		// The coupon must exist before the activity form can choose it in lstCoupon.
		b.Get("weblogin/Promotions_Coupon_Operate.aspx");
		b.Post("btnAdd", ("txtName", "J56券"), ("txtMinusPrice", "5"), ("txtCount", "1"));
		b.Get("weblogin/Promotions_Activity_Operate.aspx");
		// Choosing the coupon is its own postback; the save below then sees it, which is why
		// activity 甲 stores BonusCard 1 while 乙, posted with an empty lstCoupon, stores 0.
		b.Post(null, ("__EVENTTARGET", "lstCoupon"), ("lstCoupon", Q("SELECT ID FROM Web_Coupon WHERE Name = 'J56券'")));
		// The hidden picker fields carry the ids the pickers would fill: bound product 2 and gift
		// 6; cblUserGroup$0 checks the first member group.
		b.Post("btnAdd", ("txtName", "J56活动甲"), ("txtStartDate", "2020-01-01"), ("txtEndDate", "2099-01-01"), ("cblUserGroup$0", "on"), ("sblProduct_hid01", "2"), ("sblGift_hid01", "6"), ("txtScore", "10"), ("txtContent", "<p>J56买手机送餐具</p>"));
		b.Get("weblogin/Promotions_Activity_Operate.aspx");
		b.Post("btnAdd", ("txtName", "J56活动乙"), ("txtStartDate", "2020-01-01"), ("txtEndDate", "2099-01-01"), ("lstCoupon", ""), ("txtContent", "乙"));
		string a = Q("SELECT ID FROM Web_Activity WHERE Name = 'J56活动甲'");
		Assert.Equal("1|1|1|1", Q($"SELECT CAST(IsBindProduct AS varchar) + '|' + CAST(BonusGift AS varchar) + '|' + CAST(BonusCard AS varchar) + '|' + CAST(BonusScore AS varchar) FROM Web_Activity WHERE ID = {a}"));
		// One query lists the bound product, the gift and the group ids, which come back as 2, 6,
		// 1.
		Assert.Equal(new[] { "2", "6", "1" }, site.Sql($"SELECT ProductID FROM Web_ActivityProduct WHERE ActivityID = {a} UNION ALL SELECT ProductID FROM Web_ActivityGift WHERE ActivityID = {a} UNION ALL SELECT UserGroupID FROM Web_ActivityGroup WHERE ActivityID = {a}"));
		Assert.Equal("0", Q("SELECT BonusCard FROM Web_Activity WHERE Name = 'J56活动乙'"));
		b.Get("weblogin/Promotions_Activity_Operate.aspx?id=" + a);
		b.Post("btnAdd", ("txtName", "J56活动甲改"), ("txtContent", "<p>J56买手机送餐具</p>"));
		b.Get("weblogin/Promotions_Activity_Manage.aspx");
		// Searching "J56活动甲" still finds the renamed 甲改, because the name contains the term, but
		// it must not list 乙.
		Assert.DoesNotContain("J56活动乙", b.Post("btnSearch", ("txtName", "J56活动甲")));
		var shop = site.NewBrowser();
		Assert.Contains("J56活动甲改", shop.Get("activityindex.aspx"));
		// The activity page shows both its content and the gift product's name.
		Assert.True(shop.Get("act.aspx?id=" + a).Contains("J56买手机送餐具") && shop.Html.Contains("陶瓷餐具套装"));
		b.Get("weblogin/Promotions_Activity_Manage.aspx");
		Click(b, "btnDel", Q("SELECT ID FROM Web_Activity WHERE Name = 'J56活动乙'"));
		Assert.Empty(site.Sql("SELECT ID FROM Web_Activity WHERE Name = 'J56活动乙'"));
	}

	/// <summary>Bundles of two or more products (one product is refused), an edit that removes and adds a product; the shop lists the bundle and sells it; the cart and checkout pages list it.</summary>
	[Fact]
	public void Bundles()
	{
		var b = Page("Promotions_Binding_Operate.aspx");
		// Searches by name and adds the first option that the search leaves in ddlProduct, with a
		// count of 1; without the search postback the list would have nothing to add.
		void Add(string name)
		{
			b.Post("btnProductSearch", ("txtSearchFitName", name));
			b.Post("btnAddProduct", ("ddlProduct", Regex.Match(b.Html, "id=\"ddlProduct\">\\s*<option value=\"([^\"]+)\"").Groups[1].Value), ("txtCount", "1"));
		}
		Add("华星智能手机 X1");
		// A bundle with a single product is refused.
		Assert.Contains("请至少选择两条产品做捆绑销售", b.Post("btnAdd", ("txtBindingName", "J57一件"), ("txtMarketPrice", "100"), ("txtMemberPrice", "90"), ("txtOrderId", "5701")));
		foreach (var (name, order) in new[] { ("J57套装甲", "5702"), ("J57套装乙", "5703") })
		{
			b.Get("weblogin/Promotions_Binding_Operate.aspx");
			Add("华星智能手机 X2");
			Add("休闲运动鞋");
			b.Post("btnAdd", ("txtBindingName", name), ("txtMarketPrice", "3500"), ("txtMemberPrice", "3200"), ("txtOrderId", order), ("txtContent", name), ("txtScore", "5"));
		}
		string id = Q("SELECT id FROM Web_BindingSale WHERE BindingName = 'J57套装甲'");
		Assert.Equal(new[] { "2", "5" }, site.Sql($"SELECT productid FROM Web_Binding_Product WHERE BindingID = {id} ORDER BY productid"));
		b.Get("weblogin/Promotions_Binding_Operate.aspx?id=" + id);
		// Deletes grid row index 1, the second product (5) of the pair 2 and 5; the shirt added
		// next gives 2 and 4.
		b.Post(null, ("__EVENTTARGET", "GridViewShow"), ("__EVENTARGUMENT", "Delete$1"));
		Add("纯棉短袖衬衫");
		b.Post("btnEdit", ("txtBindingName", "J57套装甲改"));
		Assert.Equal(new[] { "2", "4" }, site.Sql($"SELECT productid FROM Web_Binding_Product WHERE BindingID = {id} ORDER BY productid"));
		b.Get("weblogin/Promotions_Binding_Manage.aspx");
		Click(b, "btnDel", Q("SELECT id FROM Web_BindingSale WHERE BindingName = 'J57套装乙'"));
		// Deleting a bundle only sets IsDel, so the row is still there to read.
		Assert.Equal("1", Q("SELECT IsDel FROM Web_BindingSale WHERE BindingName = 'J57套装乙'"));
		Assert.Contains("J57套装甲改", site.NewBrowser().Get("binderlist.aspx"));
		var m = Member("j57user");
		// The bundle goes into the cart by bindingid and is priced at its member price, 3200.
		m.Get($"cart.aspx?act=buy&bindingid={id}&count=1");
		Assert.Contains("￥3200.00", m.Get("cart1.aspx"));
		// Every cart and checkout step lists the bundle with its suffix and the same price.
		foreach (var page in new[] { "cart.aspx", "cart1.aspx", "cartstep.aspx", "cartinfo.aspx" })
			Assert.Contains("J57套装甲改（搭配购买）</td><td>￥3200.00", m.Get(page));
	}

	/// <summary>Coupon batches (an empty start date refused), search, disable, detail, handing one to a member, who uses it at checkout.</summary>
	[Fact]
	public void CouponsUsedAtCheckout()
	{
		var b = Page("Promotions_Coupon_Operate.aspx");
		site.ControlScripts(b.Html);	// the product picker's script; below its hidden field as the script fills it
		// An empty start date is refused.
		Assert.Contains("开始时间不能为空", b.Post("btnAdd", ("txtName", "J58空"), ("txtMinusPrice", "10"), ("txtStartDate", "")));
		foreach (var (name, minus) in new[] { ("J58券甲", "10"), ("J58券乙", "20") })
		{
			b.Get("weblogin/Promotions_Coupon_Operate.aspx");
			// Each batch takes 10 or 20 off an order of at least 100, makes 2 coupons, and is for
			// groups 1 and 2 and product 2.
			Saved(b.Post("btnAdd", ("txtName", name), ("txtMinusPrice", minus), ("txtNeedPrice", "100"), ("txtCount", "2"), ("lstUserGroup", "1"), ("lstUserGroup", "2"), ("slbProductID_hid01", "2")));
		}
		// A count of 2 yields two user coupons for batch 甲, ordered by id for the steps below.
		var ids = site.Sql("SELECT U.ID FROM Web_UserCoupon U INNER JOIN Web_Coupon C ON C.ID = U.CouponID WHERE C.Name = 'J58券甲' ORDER BY U.ID");
		Assert.Equal(2, ids.Count);
		b.Get("weblogin/Promotions_Coupon_Manage.aspx");
		Assert.DoesNotContain("J58券乙", b.Post("btnSearch", ("txtName", "J58券甲")));
		// Deactivates the second coupon; at checkout it then answers "none".
		Click(b, "btnUnActive", ids[1]);
		Assert.Equal("0", Q($"SELECT IsActive FROM Web_UserCoupon WHERE ID = {ids[1]}"));
		string view = b.Get("weblogin/Promotions_Coupon_View.aspx?id=" + ids[0]);
		Assert.True(view.Contains("华星智能手机 X2") && view.Contains("普通会员, 高级会员"));

		var m = Member("j58user");
		// The manage page opened with a member id distributes the checked coupon to that member.
		b.Get("weblogin/Promotions_Coupon_Manage.aspx?id=" + Q("SELECT ID FROM Web_User WHERE Name = 'j58user'"));
		Click(b, "btnDistribute", ids[0]);
		Assert.Equal("j58user", Q($"SELECT UserName FROM Web_UserCoupon WHERE ID = {ids[0]}"));
		string number = Q($"SELECT Number FROM Web_UserCoupon WHERE ID = {ids[0]}");
		var other = Member("j58other");	// handing out to another member lists his and the free coupons, not one already handed to j58user
		string offered = b.Get("weblogin/Promotions_Coupon_Manage.aspx?id=" + Q("SELECT ID FROM Web_User WHERE Name = 'j58other'"));
		Assert.True(!offered.Contains(number) && offered.Contains(Q($"SELECT Number FROM Web_UserCoupon WHERE ID = {ids[1]}")), offered);
		FillCheckout(m);
		// The coupon action answers with the discount as text, or with "none" when the coupon is
		// not usable by this member.
		Assert.Equal("none", m.Get("cartstep.aspx?act=coupon&coupon=" + Q($"SELECT Number FROM Web_UserCoupon WHERE ID = {ids[1]}")));
		Assert.Equal("10.00", m.Get("cartstep.aspx?act=coupon&coupon=" + number));
		Assert.Equal("none", other.Get("cartstep.aspx?act=coupon&coupon=" + number));	// not another member's
		m.Get("cartstep.aspx");
		string order = OrderNumber(m.Submit("orderForm", ("coupon", number), ("couponprice", "10.00")));	// what the page's script posts once the coupon is taken
		// 2999 − 10 = 2989, and the order keeps the coupon number.
		Assert.Equal(new[] { "2989.00", number }, site.Sql($"SELECT Price FROM Web_Order WHERE Number = '{order}'").Concat(site.Sql($"SELECT CouponNumber FROM Web_Order WHERE Number = '{order}'")));
		// Using the coupon marks it used and records the order number on it.
		Assert.Equal("1|" + order, Q($"SELECT CAST(IsUsed AS varchar) + '|' + OrderNumber FROM Web_UserCoupon WHERE ID = {ids[0]}"));
		b.Get("weblogin/Promotions_Coupon_Manage.aspx");
		Click(b, "btnDel", ids[1]);
		Assert.Empty(site.Sql($"SELECT ID FROM Web_UserCoupon WHERE ID = {ids[1]}"));
	}

	/// <summary>Greeting cards and packages (an empty price refused), an edit; checkout offers them and the order carries their fees.</summary>
	[Fact]
	public void CardsAndPackagesAtCheckout()
	{
		var b = site.Admin();
		// Cards and packages share page and table naming, so one loop covers both; each item is a
		// name, a price and the order amount from which it is free.
		foreach (var (kind, items) in new[] { ("GreetingCard", new[] { ("J59贺卡甲", "5", "1000"), ("J59贺卡乙", "8", "0") }), ("ProductPackage", new[] { ("J59包装甲", "12", "100000"), ("J59包装乙", "6", "0") }) })
		{
			b.Get($"weblogin/Promotions_{kind}_Operate.aspx");
			// An empty price fails the save.
			Assert.Contains("操作失败", b.Post("btnAdd", ("txtName", "J59空"), ("txtPrice", "")));
			foreach (var (name, price, free) in items)
			{
				b.Get($"weblogin/Promotions_{kind}_Operate.aspx");
				Saved(b.Post("btnAdd", ("txtName", name), ("txtPrice", price), ("txtFreePrice", free), ("txtDescription", name)));
			}
			// The second item of each kind is edited, listed and deleted, leaving only the first
			// for checkout.
			string id = Q($"SELECT ID FROM Web_{kind} WHERE Name = '{items[1].Item1}'");
			b.Get($"weblogin/Promotions_{kind}_Operate.aspx?id={id}");
			b.Post("btnEdit", ("txtName", items[1].Item1 + "改"));
			Assert.Contains(items[1].Item1 + "改", b.Get($"weblogin/Promotions_{kind}_Manage.aspx"));
			Click(b, "btnDel", id);
			Assert.Empty(site.Sql($"SELECT ID FROM Web_{kind} WHERE ID = {id}"));
		}
		var m = Member("j59user");
		FillCheckout(m);
		Assert.True(m.Get("cartstep.aspx?act=getPackage").Contains("J59包装甲") && m.Html.Contains("J59贺卡甲"));
		// Posts the chosen package, the chosen card and the card text on the package step.
		m.Post(null, ("productpackage", Q("SELECT ID FROM Web_ProductPackage WHERE Name = 'J59包装甲'")), ("greetingcard", Q("SELECT ID FROM Web_GreetingCard WHERE Name = 'J59贺卡甲'")), ("greetingcardcontent", "生日快乐"));
		Assert.EndsWith("||3011.00", m.Get("cartstep.aspx?act=getPriceInfo"));	// 2999 + 包装 12，贺卡满 1000 免费
		string order = OrderNumber(m.PostTo("cartend.aspx", ("login", "yes")));
		// The order stores the total of 3011, a package fee of 12 (2999 is under 100000) and a
		// card fee of 0 (2999 reaches 1000).
		Assert.Equal(new[] { "3011.00", "12.00", "0.00", "生日快乐" }, new[] { "Price", "ProductPackagePrice", "GreetingCardPrice", "GreetingCardInfomation" }.Select(c => Q($"SELECT {c} FROM Web_Order WHERE Number = '{order}'")));
		FillCheckout(m);
		m.Get("cartstep.aspx");
		order = OrderNumber(m.Submit("orderForm", ("orderRemark", "交给 O'Brien")));	// a quote in the remark
		Assert.Equal("交给 O'Brien", Q($"SELECT Remark FROM Web_Order WHERE Number = '{order}'"));
	}

	/// <summary>Group buys with a price ladder (an empty start refused), members join in the shop, the buy log, ending makes the orders.</summary>
	[Fact]
	public void GroupBuys()
	{
		var b = site.Admin();
		// Searches the product, adds it with the btnAdd1 postback, then sets the ladder (2 bought
		// at 2500, single price 2800, stock 100, at most 5 each) before saving.
		void Make(string name, string product, string start)
		{
			b.Get("weblogin/Promotions_GroupBuy_Operate.aspx");
			b.Post("btnProduct", ("txtSearchFitName", product));
			b.Post(null, ("__EVENTTARGET", "btnAdd1"));
			b.Post("btnSetPrice", ("txtBuyCount", "2"), ("txtBuyPrice", "2500"), ("txtPrice", "2800"), ("txtStorage", "100"), ("txtMaxCount", "5"));
			b.Post("btnAdd", ("txtName", name), ("txtMarketPrice", "3299"), ("txtStartDate", start), ("txtEndDate", "2099-01-01"), ("txtContent", name + "说明"));
		}
		Make("J60空", "华星智能手机 X2", "");
		// An empty start date is refused.
		Assert.Contains("团购开始时间不能为空", b.Html);
		Make("J60团购甲", "华星智能手机 X2", "2020-01-01");
		Make("J60团购乙", "休闲运动鞋", "2020-01-01");
		string g = Q("SELECT ID FROM Web_GroupBuy WHERE Name = 'J60团购甲'");
		Assert.Equal("2500.00", Q($"SELECT Price FROM Web_GroupBuyCondition WHERE GroupBuyID = {g} AND [Count] = 2"));
		// One member buys 2 and the other buys 1; paymethod posts the Web_Payment id of TenpayNew.
		foreach (var (user, count) in new[] { ("j60user1", "2"), ("j60user2", "1") })
		{
			var m = Member(user);
			Assert.Contains("J60团购甲说明", m.Get("groupbuy.aspx?id=" + g));
			m.Get($"groupbuystep.aspx?id={g}&count={count}");
			m.PostTo($"groupbuystep.aspx?id={g}&count={count}", ("act", "save"), ("count", count), ("issame", "1"), ("receiver", count == "1" ? "O'Neil" : user), ("rsex", "0"), ("addr", "北京"), ("delivery", "Self"), ("freight", "0"), ("paymethod", Q("SELECT id FROM Web_Payment WHERE DllName = 'TenpayNew'")));
		}
		Assert.Contains("j60user2", b.Get("weblogin/Promotions_GroupBuy_ViewBuyLog.aspx?id=" + g));
		b.Get("weblogin/Promotions_GroupBuy_Manage.aspx");
		// Ending the group buy makes one order per buyer.
		Assert.Contains("成功生成2个订单", Click(b, "btnSetEnd", g));
		// Ordered by user name: j60user1 pays 2 × 2500 = 5000 and j60user2 pays the single price
		// of 2800.
		Assert.Equal(new[] { "5000.00", "2800.00" }, site.Sql($"SELECT Price FROM Web_Order WHERE GroupBuyID = {g} ORDER BY UserName"));	// 2 件按阶梯价 2500
		Assert.Equal("O'Neil", Q($"SELECT ReceiveName FROM Web_Order WHERE GroupBuyID = {g} AND UserName = 'j60user2'"));	// a quote in the stored receiver
		Assert.Contains("j60user1", b.Get("weblogin/Promotions_GroupBuy_Detail.aspx?id=" + g));
		// Sixteen orders are inserted directly for the detail page, then removed so that later
		// counts see only real buyers.
		site.Sql(string.Join("; ", Enumerable.Range(0, 16).Select(k => $"INSERT INTO Web_Order (Number, UserName, GroupBuyID, Date) VALUES ('J60G{k:00}', 'j60bulk', {g}, '2020-01-01')")));
		Assert.Equal(16, Regex.Matches(b.Get("weblogin/Promotions_GroupBuy_Detail.aspx?id=" + g), ">J60G\\d\\d<").Count);	// more orders than a page holds, all on one page
		site.Sql("DELETE FROM Web_Order WHERE UserName = 'j60bulk'");
		b.Get("weblogin/Promotions_GroupBuy_Manage.aspx");
		// Once orders exist, the group buy can no longer be edited.
		Assert.Contains("该团购已有订单，不能修改", Click(b, "btnEdit", g));
	}

	/// <summary>Shopping guides with products (an empty sort number refused), an edit; the shop shows them.</summary>
	[Fact]
	public void Guides()
	{
		var b = Page("Promotions_Guide_Operate.aspx");
		// An empty sort number fails the save.
		Assert.Contains("操作失败", b.Post("btnAdd", ("txtName", "J61空"), ("txtOrderID", "")));
		// Guide 甲 gets products 2 and 5; guide 乙 gets none.
		foreach (var (name, products) in new[] { ("J61导购甲", "2,5"), ("J61导购乙", "") })
		{
			b.Get("weblogin/Promotions_Guide_Operate.aspx");
			b.Post("btnAdd", ("txtName", name), ("txtOrderID", "1"), ("txtSearchKey", name), ("slbProductId_hid01", products), ("txtContent", "<p>" + name + "内容</p>"));
		}
		string g = Q("SELECT id FROM Web_Guide WHERE name = 'J61导购乙'");
		b.Get("weblogin/Promotions_Guide_Operate.aspx?id=" + g);
		// The edit posts product 6 alone, so 乙 ends with a single product row.
		b.Post("btnAdd", ("txtName", "J61导购乙改"), ("slbProductId_hid01", "6"), ("txtContent", "<p>J61乙内容</p>"));
		Assert.Equal("6", Q($"SELECT ProductID FROM Web_GuideProduct WHERE GuideID = {g}"));
		Assert.Contains("J61导购甲", b.Get("weblogin/Promotions_Guide_Manage.aspx"));
		var shop = site.NewBrowser();
		Assert.Contains("J61导购乙改", shop.Get("guideindex.aspx"));
		// The shop's guide page shows its content and the name of product 6.
		Assert.True(shop.Get("guide.aspx?id=" + g).Contains("J61乙内容") && shop.Html.Contains("陶瓷餐具套装"));
		Click(b, "btnDel", Q("SELECT id FROM Web_Guide WHERE name = 'J61导购甲'"));
		Assert.Empty(site.Sql("SELECT id FROM Web_Guide WHERE name = 'J61导购甲'"));
	}

	/// <summary>Snatch auctions (no product refused), an edit; members bid in the shop and the detail page shows the unique lowest bid.</summary>
	[Fact]
	public void SnatchAuctions()
	{
		var b = site.Admin();
		// Returns the page from the save; the regex skips the first ddlProduct option and takes
		// the id of the second, and an empty product posts -1 instead.
		string Make(string name, string product)
		{
			b.Get("weblogin/Promotions_IndianaJones_Operate.aspx");
			b.Post("btnProduct", ("txtProductName", product));
			string value = product == "" ? "-1" : Regex.Match(b.Html, "id=\"ddlProduct\">\\s*<option[^>]*>[^<]*</option>\\s*<option value=\"(\\d+)\"").Groups[1].Value;
			return b.Post("btnAdd", ("txtName", name), ("ddlProduct", value), ("txtStartDate", "2020-01-01 00:00:00"), ("txtEndDate", "2099-01-01 00:00:00"), ("txtMinPrice", "1"), ("txtMaxPrice", "100"), ("txtFinalMaxPrice", "50"), ("txtDescription", name));
		}
		Assert.Contains("请选择商品", Make("J62空", ""));
		Make("J62夺宝甲", "华星智能手机 X2");
		Make("J62夺宝乙", "休闲运动鞋");
		string s = Q("SELECT id FROM Web_Snatch WHERE Name = 'J62夺宝甲'");
		b.Get("weblogin/Promotions_IndianaJones_Operate.aspx?id=" + s);
		b.Post("btnEdit", ("txtName", "J62夺宝甲改"));
		// The edit changes only the name; the product stays 2.
		Assert.Equal("J62夺宝甲改|2", Q($"SELECT Name + '|' + CAST(ProductID AS varchar) FROM Web_Snatch WHERE id = {s}"));
		Assert.Contains("J62夺宝甲改", site.NewBrowser().Get("snatchindex.aspx"));
		// Bids: 10 twice and 20 once.
		foreach (var (user, price) in new[] { ("j62user1", "10"), ("j62user2", "20"), ("j62user3", "10") })
			Assert.Contains("出价成功", Member(user).Get($"snatch.aspx?id={s}&act=joinsnatch&price={price}"));
		b.Get("weblogin/Promotions_IndianaJones_Manage.aspx");
		Click(b, "btnDetail", s);
		Assert.Contains("<span id=\"lblUserName\">j62user2</span>", b.Html);	// 10 出了两次，20 是唯一最低价
	}

	/// <summary>Wholesale offers by product count and by order amount with their discount tables, an edit of a tier, search by member group, delete.</summary>
	[Fact]
	public void Wholesale()
	{
		var b = Page("Promotions_WholeSale_Operate.aspx");
		Assert.Contains("请输入名称", b.Html);
		// The btnAdd postback opens tier entry, and the given button then saves one tier.
		string Tier(string button, params (string, string)[] values) { b.Post(null, ("__EVENTTARGET", "btnAdd")); return b.Post(button, values); }
		Tier("btnSetPriceSingle", ("txtCountSingle", "10"), ("txtDisCountSingle", "92.5"));	// a discount with decimals
		Tier("btnSetPriceSingle", ("txtCountSingle", "20"), ("txtDisCountSingle", "80"));
		// A by-product offer with tiers at 10 (92.5) and 20 (80) for products 2 and 5.
		b.Post("btnAddSubmit", ("txtName", "J63批发甲"), ("cblUserGroup_disable$0", "on"), ("slbProduct_hid01", "2,5"), ("txtContent", "满10件九折"));
		b.Get("weblogin/Promotions_WholeSale_Operate.aspx");
		// Choosing 0 in rblIsSingle is a postback that switches the form to tiers by order amount.
		b.Post(null, ("__EVENTTARGET", "rblIsSingle"), ("rblIsSingle", "0"));
		Tier("btnSetPriceMuti", ("ddlTypeMuti", "0"), ("txtCountMuti", "1000"), ("txtDisCountMuti", "95"));
		b.Post("btnAddSubmit", ("txtName", "J63批发乙"), ("cblUserGroup_disable$1", "on"), ("txtContent", "满1000元95折"));
		string w = Q("SELECT ID FROM Web_WholeSale WHERE Name = 'J63批发甲'"), w2 = Q("SELECT ID FROM Web_WholeSale WHERE Name = 'J63批发乙'");
		Assert.Equal(new[] { "10", "20" }, site.Sql($"SELECT [Count] FROM Web_WholeSaleProject WHERE WholeSaleID = {w} ORDER BY [Count]"));
		// An amount tier stores its threshold of 1000 in Price.
		Assert.Equal("1000.00", Q($"SELECT Price FROM Web_WholeSaleProject WHERE WholeSaleID = {w2}"));
		b.Get("weblogin/Promotions_WholeSale_Operate.aspx?id=" + w);
		// btnEdit with a tier id loads the 20 tier, and the next btnSetPriceSingle replaces it
		// with 30 at 70.
		b.Post(null, ("__EVENTTARGET", "btnEdit"), ("CheckedIDS", Q($"SELECT ID FROM Web_WholeSaleProject WHERE WholeSaleID = {w} AND [Count] = 20")));
		b.Post("btnSetPriceSingle", ("txtCountSingle", "30"), ("txtDisCountSingle", "70"));
		b.Post("btnAddSubmit", ("txtName", "J63批发甲改"));
		Assert.Equal(new[] { "10", "30" }, site.Sql($"SELECT [Count] FROM Web_WholeSaleProject WHERE WholeSaleID = {w} ORDER BY [Count]"));
		Assert.Matches("J63批发甲改</td><td>\\s*按商品\\s*</td><td>[^<&]+</td>", b.Get("weblogin/Promotions_WholeSale_Manage.aspx"));	// its member group
		// Filtering by group 2 leaves out 甲改.
		Assert.DoesNotContain("J63批发甲改", b.Post("btnSearch", ("ddlUserGroup", "2")));
		// Deleting removes the offer row itself.
		Click(b, "btnDel", w2);
		Assert.Empty(site.Sql($"SELECT ID FROM Web_WholeSale WHERE ID = {w2}"));
	}
}
