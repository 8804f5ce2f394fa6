/*
 * Exercises the storefront's browsing, content, promotion and static-publishing pages, and the
 * compiled template pages, against the shared installed site. Test data goes straight into the
 * database through Sql. Each test seeds rows with a prefix of its own and looks them up by name,
 * then reads pages as a visitor or as a member registered by Member. Send posts arbitrary values
 * to a page without its markup, because storefront pages carry several forms. SafeCode and Captcha
 * work as a pair: SafeCode edits BaseConfig.xml to switch captchas on around an action, and
 * Captcha paints the digit images in distinct colours and reads the code back from the image.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

/// <summary>Storefront browsing, content, promotions and static publishing, and the template rules they rest on.</summary>
[Collection("site")]
public class StorefrontTests(Site site)
{
	/// <summary>
	/// Every query first forces the one-time install, so a test can seed data before it has opened
	/// any page.
	/// </summary>
	List<string> Sql(string sql) { _ = site.Installed; return site.Sql(sql); }
	/// <summary>
	/// Returns the first column of the first row, or null when the query returns no rows.
	/// </summary>
	string Q(string sql) => Sql(sql).FirstOrDefault();
	/// <summary>
	/// Turns markup into plain text: scripts and tags become spaces and runs of whitespace become
	/// one space. This lets a pattern such as "J96乙.*J96丙" match names that sit in separate cells.
	/// </summary>
	static string Text(string html) => Regex.Replace(Regex.Replace(html, "<script.*?</script>|<[^>]+>", " ", RegexOptions.Singleline), "\\s+", " ");

	/// <summary>
	/// Loading the home page first gives the browser an Address. Send's relative actions resolve
	/// against it, and it is sent as the Referrer.
	/// </summary>
	Browser Visitor() { _ = site.Installed; var b = site.NewBrowser(); b.Get("index.aspx"); return b; }

	/// <summary>Posts values to a page as one of its forms (or a script) does; storefront pages carry several forms.</summary>
	static string Send(Browser b, string action, params (string, string)[] values)
	{
		// Html has a private setter, so reflection replaces the page with a single empty form.
		// Post then picks that form because no button is named, and posts only the given values.
		// Field finds no prefixed names in it, so the names are posted exactly as given.
		typeof(Browser).GetProperty("Html")!.SetValue(b, $"<form action=\"{action}\"></form>");
		return b.Post(null, values);
	}

	/// <summary>Turns these captchas on (BaseConfig.xml's SafeCode nodes: 0 on, 1 off) while the action runs.</summary>
	internal static void SafeCode(Site site, Action action, params string[] nodes)
	{
		// The original text is kept so it can be written back.
		string file = Path.Combine(site.Web, "BaseConfig.xml"), xml = File.ReadAllText(file);
		// Each named node has its off value replaced by the on value. A node that is already on,
		// or missing, is left as it is.
		File.WriteAllText(file, nodes.Aggregate(xml, (x, n) => x.Replace($"<{n}><SelectedIndex>MQ==", $"<{n}><SelectedIndex>MA==")));
		// finally restores the file even if the action throws, so captchas stay off for the other
		// tests that share the site.
		try { action(); } finally { File.WriteAllText(file, xml); }
	}

	/// <summary>
	/// Holds one colour per digit from 0 to 9, written as 0xRRGGBB. Captcha paints digit d's image
	/// in Colours[d].
	/// </summary>
	static readonly int[] Colours = [0x000000, 0xFF0000, 0x00A000, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF, 0x808080, 0xFF8000, 0x8000FF];
	/// <summary>
	/// Compares the pixel's low three bytes with each colour (alpha is ignored) and returns the
	/// first digit whose summed squared distance is under 3000, or -1. For example, 0x7F7F7F
	/// differs from Colours[7] by 1 per channel, a sum of 3, so it reads as 7.
	/// </summary>
	static int Digit(int argb) => Enumerable.Range(0, 10).Where(d => Enumerable.Range(0, 3).Sum(k => Math.Pow((argb >> 8 * k & 255) - (Colours[d] >> 8 * k & 255), 2)) < 3000).DefaultIfEmpty(-1).First();

	/// <summary>The captcha's digits as a visitor reads them off the image (member/VerifyImg.aspx) that the browser loads with its cookie:
	/// each digit's picture in images/number gets a colour of its own (both palettes), Mono reads the image's middle row; two equal
	/// digits side by side read as one, and a new image is asked for.</summary>
	internal static string Captcha(Site site, Browser b)
	{
		// Each call rewrites the images in the site's copy of web/ from the untouched images under
		// Site.Top, so repeated calls give the same result.
		for (int d = 0; d < 10; d++)
		{
			var gif = File.ReadAllBytes(Path.Combine(Site.Top, "web/images/number", d + ".gif"));
			// Offset 13 is where a GIF's global colour table begins. k covers two RGB triples
			// there and at offset 29. The shift of 16, 8 or 0 for k % 3 = 0, 1, 2, together with
			// the byte cast, picks the red, green and blue bytes of the digit's colour.
			for (int k = 0; k < 6; k++) gif[13 + k] = gif[29 + k] = (byte)(Colours[d] >> 16 - k % 3 * 8);
			File.WriteAllBytes(Path.Combine(site.Web, "images/number", d + ".gif"), gif);
		}
		// This client keeps no cookies, so every image request starts a new code. The cookie the
		// server sets is handed to the visitor's browser instead.
		using var http = new HttpClient(new HttpClientHandler { UseCookies = false }) { BaseAddress = new Uri(site.Url) };
		// The image is saved under the run directory so the external script can open it by path.
		string file = Path.Combine(site.Run, "captcha.gif"), code = "";
		// A read of anything other than four digits means two equal digits merged or a digit was
		// missed, so a new image is fetched.
		while (code.Length != 4)
		{
			var res = http.GetAsync("member/VerifyImg.aspx").Result;
			File.WriteAllBytes(file, res.Content.ReadAsByteArrayAsync().Result);
			// The server pairs the code with this cookie, so the visitor's browser must send it
			// with the form that carries the code.
			b.SetCookie("VerifyCodeArticle", Regex.Match(string.Join(";", res.Headers.GetValues("Set-Cookie")), "VerifyCodeArticle=([^;]*)").Groups[1].Value);
			// The csharp evaluator loads the GIF with System.Drawing and prints the ARGB value of
			// every pixel in row 10. Each value is then mapped to a digit or to -1.
			int[] px = Site.Sh($"csharp -r:System.Drawing -e 'var b = new System.Drawing.Bitmap(\"{file}\"); for (int x = 0; x < b.Width; x++) System.Console.Write(b.GetPixel(x, 10).ToArgb() + \" \");'")
				.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => Digit(int.Parse(p))).ToArray();
			// A digit is read where a known colour starts a run of at least four equal pixels, and
			// shorter runs are ignored. For px = [-1, 3, 3, 3, 3, 7, 7, 7, 7, 7, 3, 3], the runs
			// starting with 3 and 7 qualify and the final pair of 3s is too short, giving "37".
			code = string.Concat(Enumerable.Range(0, px.Length).Where(x => px[x] >= 0 && (x == 0 || px[x - 1] != px[x]) && px.Skip(x).TakeWhile(p => p == px[x]).Count() >= 4).Select(x => px[x]));
		}
		return code;
	}

	Browser Member(string name)
	{
		var b = Visitor();
		// Posts the registration fields directly to register.aspx with op set to OP_Register.
		// Callers then use the browser as the signed-in member, as the member price and cart rows
		// they check show.
		Send(b, "register.aspx", ("op", "OP_Register"), ("txtUID", name), ("txtEmail", name + "@example.com"), ("txtPass01", "secret1"), ("rblSex", "0"), ("txtAreaID_1", "0"));
		// The page's answer is not inspected, so the new row is the proof that registration
		// succeeded.
		Assert.Equal(name, Q($"SELECT Name FROM Web_User WHERE Name = '{name}'"));
		return b;
	}

	string Product(string name, decimal price, string category = "1")
	{
		// Seeds an on-sale product with 10 in stock and a market price 100 above the member price.
		// The name also serves as its number, and CategoryFamily is written as ",id,".
		Sql($"INSERT INTO Web_Product (Name, Number, CategoryID, CategoryFamily, MemberPrice, MarketPrice, IsOnSale, Storage, Unit, BrandID, SrcList, SrcDetail, OrderID) VALUES ('{name}', '{name}', {category}, ',{category},', {price}, {price + 100}, 1, 10, '件', 0, 'UploadFile/default.jpg', 'UploadFile/default.jpg', 0)");
		// The ID is looked up by name, so product names must be unique across tests.
		return Q($"SELECT ID FROM Web_Product WHERE Name = '{name}'");
	}

	/// <summary>Category pages page and sort, search by word (and an empty result), advanced search by price, mall and category homes.</summary>
	[Fact]
	public void CatalogueListsPagesSortsAndSearches()
	{
		var b = Visitor();
		// A category of its own keeps the three products below alone in its listing.
		Sql("INSERT INTO Web_Category (Name, HeadID, Level, Family, IsShow, OrderID) VALUES ('J96类', 0, 0, '', 1, 96)");
		string cat = Q("SELECT id FROM Web_Category WHERE Name = 'J96类'");
		// The prices are 30, 10 and 20. Sorted by price with two per page, page one shows 乙 (10)
		// and 丙 (20), and page two shows 甲 (30).
		Product("J96甲", 30, cat); Product("J96乙", 10, cat); Product("J96丙", 20, cat);
		var page1 = Text(b.Get($"category.aspx?id={cat}&sort=price&num=2"));
		Assert.Matches("J96乙.*J96丙", page1);
		Assert.DoesNotContain("J96甲", page1);
		// A pager link to page 2 must be present.
		Assert.Contains("page=2", b.Html);
		Assert.Contains($"?id={cat}&num=2&sort=new\"", b.Html);	// a sort link replaces the sort in use
		Assert.Contains("J96甲", b.Get($"list.aspx?id={cat}&sort=price&num=2&page=2"));
		Assert.DoesNotContain("J96乙", b.Html);
		// A word search finds products by part of their name.
		var found = b.Get("search.aspx?wd=J96");
		Assert.True(found.Contains("J96甲") && found.Contains("J96丙"));
		Assert.Contains("没有找到相关商品", b.Get("search.aspx?wd=J96没有"));
		Assert.Contains("action=\"/list.aspx\"", b.Get("advancedsearch.aspx"));
		// Only 丙, at 20, lies between 15 and 25.
		var priced = b.Get("list.aspx?wd=J96&startprice=15&endprice=25");
		Assert.True(priced.Contains("J96丙") && !priced.Contains("J96甲") && !priced.Contains("J96乙"));
		Assert.Contains("J96类", b.Get("categoryindex.aspx"));
		Assert.Contains("J96甲", b.Get("mallindex.aspx"));
		Assert.Contains("销量排行", b.Get("sort.aspx"));
	}

	/// <summary>Details, images, related products, group price, questions and their rating, reviews (a second vote refused), out-of-stock note.</summary>
	[Fact]
	public void ProductPageReviewsQuestionsAndOutOfStock()
	{
		// The product gets an image, a related product, a goods row at 800 and a group-1 price of
		// 777.
		string id = Product("J97相机", 800), other = Product("J97镜头", 300);
		Sql($"INSERT INTO Web_ProductImg (productid, Src, Title, isDefault, OrderID) VALUES ({id}, 'UploadFile/default.jpg', 'J97正面', 1, 1)");
		Sql($"INSERT INTO web_productlink (productid, linkto, IsSingle, OrderID) VALUES ({id}, {other}, 0, 0)");
		Sql($"INSERT INTO Web_TrueProduct (ProductID, Name, Price, Store) VALUES ({id}, 'J97相机', 800, 10)");
		Sql($"INSERT INTO Web_Price (GroupID, Price, ProductID, TrueProductId) SELECT 1, 777, {id}, ID FROM Web_TrueProduct WHERE ProductID = {id}");
		var b = Visitor();
		var page = b.Get("product.aspx?id=" + id);
		Assert.True(page.Contains("J97正面") && page.Contains("J97镜头") && page.Contains("￥800.00"));
		Sql($"UPDATE Web_Product SET MarketPrice = 0 WHERE ID = {other}");	// the schema's default: no discount to work out
		Assert.Contains("J97镜头", b.Get("product.aspx?id=" + other));
		// A visitor, who is in no member group, is quoted the goods row's 800.
		Assert.Equal("800.00", b.Get($"product.aspx?act=detailprice&id={id}&pstr=").Trim());
		var m = Member("j97user");
		Assert.Equal("777.00", m.Get($"product.aspx?act=detailprice&id={id}&pstr=").Trim());	// the price the cart charges
		m.Get($"cart.aspx?act=buy&id={id}&count=1");
		Assert.Equal("777", Q("SELECT CAST(OrderPrice AS int) FROM Web_Cart WHERE username = 'j97user'"));
		Assert.Contains("咨询已经提交成功", b.Get($"AjaxRequest.aspx?Command=ASKADD&APID={id}&AContent=J97有货吗"));
		string ask = Q($"SELECT ID FROM Web_ProductAsk WHERE ProductID = {id}");
		// Each vote answers 1 and adds one to the question's count.
		Assert.Equal("1", b.Get($"AjaxRequest.aspx?Command=pleased&aID={ask}").Trim());
		Assert.Equal("1", Q($"SELECT Pleased FROM Web_ProductAsk WHERE ID = {ask}"));
		Assert.Equal("1", b.Get($"AjaxRequest.aspx?Command=displeased&aID={ask}").Trim());	// the other button of the helpful vote
		Assert.Contains("发表评论成功", Send(b, "product.aspx?id=" + id, ("act", "review"), ("title", "J97好评"), ("content", "画质好"), ("star", "5")));
		Assert.Contains("J97好评", b.Get("productreview.aspx?id=" + id));
		// Posting the review raises the product's review count to 1.
		Assert.Equal("1", Q($"SELECT ReviewCount FROM Web_Product WHERE ID = {id}"));
		// The first report from this browser answers 1. The same report again answers 0 and is not
		// counted.
		Assert.Equal("1", b.Get($"product.aspx?act=reviewreport&t=1&id={id}").Trim());
		Assert.Equal("0", b.Get($"product.aspx?act=reviewreport&t=1&id={id}").Trim());
		string review = Q($"SELECT ID FROM Web_ProductReview WHERE ProductID = {id}");
		Assert.Equal("1", b.Get($"AjaxRequest.aspx?Command=ProductViewPlease&Col=badcount&reviewID={review}").Trim());	// the review's "not useful" vote
		Assert.Equal("1", Q($"SELECT BadCount FROM Web_ProductReview WHERE ID = {review}"));
		// A stock registration records the requested count against the visitor's true name.
		Assert.Contains("登记成功", Send(b, "productreg.aspx?id=" + id, ("act", "productreg"), ("count", "2"), ("date", "2030-01-01"), ("truename", "J97客")));
		Assert.Equal("2", Q($"SELECT Count FROM Web_OutStock WHERE TrueName = 'J97客' AND productid = {id}"));
		// Only the product review captcha is switched on here, so the review posted earlier needed
		// no code.
		SafeCode(site, () =>
		{
			Assert.Contains("验证码不正确", Send(b, "product.aspx?id=" + id, ("act", "review"), ("title", "J97无码"), ("content", "好"), ("star", "5")));
			// Captcha gives b the cookie that its code belongs to.
			Assert.Contains("发表评论成功", Send(b, "product.aspx?id=" + id, ("act", "review"), ("title", "J97有码"), ("content", "好"), ("star", "5"), ("verify", Captcha(site, b))));
		}, "ProductReview");
	}

	/// <summary>The brand home by letter range, a brand with its products.</summary>
	[Fact]
	public void BrandsByLetterAndBrandPage()
	{
		var b = Visitor();
		// Both example brands appear on the unfiltered brand home.
		Assert.True(b.Get("brandindex.aspx").Contains("华星") && b.Html.Contains("云衣"));
		// Only the plain text after the last "品牌" is checked, so the brand's name elsewhere on the
		// page does not count. For the range a-f, 云衣 must not appear there.
		Assert.DoesNotContain("云衣", Text(b.Get("brandindex.aspx?r=a-f")).Split("品牌")[^1]);
		Assert.Contains("华星智能手机 X1", b.Get("brand.aspx?id=1"));
	}

	/// <summary>Article home, category list, an article and a review of it.</summary>
	[Fact]
	public void ArticlesAndArticleReview()
	{
		var b = Visitor();
		Assert.Contains("本店正式开业", b.Get("articleindex.aspx"));
		Assert.Contains("新品手机上架", b.Get("articlelist.aspx?id=1"));
		string id = Q("SELECT ID FROM Web_Article WHERE Title = '本店正式开业'");
		Assert.Contains("全场商品优惠酬宾", b.Get("article.aspx?id=" + id));
		// With captchas off, the review is stored, and its ArticleID ties it to the article.
		Send(b, "article.aspx?id=" + id, ("act", "review"), ("title", "J99评"), ("content", "好"), ("star", "5"));
		Assert.Equal(id, Q("SELECT ArticleID FROM Web_ArticleReview WHERE Title = 'J99评'"));
		SafeCode(site, () =>
		{
			// This post carries no code while the captcha is on, so no row should result. The
			// check after the block confirms this.
			Send(b, "article.aspx?id=" + id, ("act", "review"), ("title", "J99无码"), ("content", "好"), ("star", "5"));
			Send(b, "article.aspx?id=" + id, ("act", "review"), ("title", "J99有码"), ("content", "好"), ("star", "5"), ("verify", Captcha(site, b)));
		}, "ArticleReview");
		// Of the two reviews posted with the captcha on, only the one carrying a code was stored.
		Assert.Equal(new[] { "J99有码" }, Sql("SELECT Title FROM Web_ArticleReview WHERE Title IN ('J99无码', 'J99有码')"));
	}

	/// <summary>Help centre, notices, about/contact (the shop's texts) and site map, an information page by its alias.</summary>
	[Fact]
	public void HelpNoticesAndInformationPages()
	{
		Sql("INSERT INTO Web_Info (byname, title, Content, OrderID) VALUES ('j100', 'J100售后', 'J100七天退换', 0)");
		// The doubled quote is SQL escaping, so the stored alias is j100's, and content.aspx must
		// find it with the apostrophe intact.
		Sql("INSERT INTO Web_Info (byname, title, Content, OrderID) VALUES ('j100''s', 'J100保修', 'J100一年保修', 0)");
		var b = Visitor();
		Assert.True(b.Get("helpindex.aspx").Contains("新手上路") && b.Html.Contains("购物流程"));
		Assert.Contains("支付方式", b.Get("helplist.aspx?id=1"));
		Assert.Contains("填写收货信息", b.Get("help.aspx?id=1"));
		Assert.Contains("欢迎光临本店", b.Get("noticelist.aspx"));
		Assert.Contains("祝您购物愉快", b.Get("notice.aspx?id=" + Q("SELECT ID FROM Web_Notice WHERE Title = '欢迎光临本店'")));
		Assert.Contains("J100七天退换", b.Get("content.aspx?wd=j100"));
		Assert.Contains("J100一年保修", b.Get("content.aspx?wd=j100's"));	// an alias with an apostrophe
		Assert.Contains("所售商品均为正品", b.Get("about.aspx"));
		Assert.Contains("客服电话", b.Get("contact.aspx"));
		Assert.Contains("笔记本电脑", b.Get("sitemap.aspx"));
	}

	/// <summary>Activities with products, gifts and coupons (an order of the product gets the gift); issued coupons; shopping guides.</summary>
	[Fact]
	public void PromotionsActivitiesCouponsGuides()
	{
		string p = Product("J101商品", 50), g = Product("J101赠品", 5);
		// amounts 0 to 0 (no bounds) as the back office's form writes them
		Sql("INSERT INTO Web_Activity (name, Content, StartDate, EndDate, OrderID, IsBindProduct, BeginAmount, EndAmount) VALUES ('J101活动', 'J101满减', '2020-01-01', '2099-01-01', 0, 1, 0, 0)");
		string act = Q("SELECT id FROM Web_Activity WHERE name = 'J101活动'");
		Sql($"INSERT INTO Web_ActivityProduct (ActivityID, ProductID) VALUES ({act}, {p})");
		Sql($"INSERT INTO Web_ActivityGift (ActivityID, ProductID) VALUES ({act}, {g})");
		// The coupon needs a spend of 100 and takes 10 off. It is issued as number J101C and not
		// yet given to any user.
		Sql("INSERT INTO Web_Coupon (Name, NeedPrice, MinusPrice, StartDate, EndDate, OrderID, Count) VALUES ('J101券', 100, 10, '2020-01-01', '2099-01-01', 0, 1)");
		string coupon = Q("SELECT ID FROM Web_Coupon WHERE Name = 'J101券'");
		Sql($"INSERT INTO Web_UserCoupon (CouponID, IsActive, IsUsed, Number) VALUES ({coupon}, 1, 0, 'J101C')");
		Sql("INSERT INTO Web_Guide (name, Content, OrderID) VALUES ('J101导购', 'J101如何挑选', 0)");
		string guide = Q("SELECT id FROM Web_Guide WHERE name = 'J101导购'");
		Sql($"INSERT INTO Web_GuideProduct (GuideID, ProductID) VALUES ({guide}, {p})");
		var b = Visitor();
		Assert.Contains("J101活动", b.Get("activityindex.aspx"));
		Assert.True(b.Get("act.aspx?id=" + act).Contains("J101商品") && b.Html.Contains("J101赠品") && b.Html.Contains("J101满减"));
		Assert.Contains("J101赠品", b.Get("gift.aspx?id=" + act));
		Assert.Contains("J101券：满 100.00 元减 10.00 元", b.Get("couponindex.aspx"));
		Assert.Contains("J101导购", b.Get("guideindex.aspx"));
		foreach (var (page, name) in new[] { ("activityindex", "J101活动"), ("guideindex", "J101导购") })	// a paged loop: its count comes as [pagenum]
		{
			string file = Path.Combine(site.Web, "temp/default", page + ".aspx"), compiled = File.ReadAllText(file);
			Assert.Contains("search\", \"20,", compiled);
			// The compiled page's loop count of 20 is replaced by the page-size variable. The page
			// must still list the seeded item, and finally restores the compiled file.
			File.WriteAllText(file, compiled.Replace("search\", \"20,", "search\", \"[\"+pagenum+\"],"));
			try { Assert.Contains(name, b.Get(page + ".aspx")); } finally { File.WriteAllText(file, compiled); }
		}
		Assert.True(b.Get("guide.aspx?id=" + guide).Contains("J101如何挑选") && b.Html.Contains("J101商品"));
		// Goods rows for both products are needed before they can be bought through the cart.
		Sql("INSERT INTO Web_TrueProduct (ProductID, Name, Price, MarketPrice, Store, IsOnSale, IsDel) SELECT ID, Name, MemberPrice, MarketPrice, 10, 1, 0 FROM Web_Product WHERE Name IN ('J101商品', 'J101赠品')");
		var m = Member("j101");
		m.Get($"cart.aspx?act=buy&id={p}&count=1");
		m.Get("cartstep.aspx?act=getCurrentAddr");
		m.Post(null, ("txtName", "张三"), ("rsex", "1"), ("area_nation", "1"), ("area_province", "-1"), ("area_city", "-1"), ("area_county", "-1"), ("txtAddress", "长安街1号"), ("txtMoblie", "13800000000"));
		m.Get("cartstep.aspx?act=getPayAndDly");
		m.Post(null, ("delivery", "Self"), ("paymethod", "TenpayNew"));
		// cartend answers with the payment address, and the order number is read from it.
		string order = Regex.Match(m.PostTo("cartend.aspx", ("login", "yes")), @"orderid=(\d+)").Groups[1].Value;
		// The activity's gift is added to the order as a line of its own.
		Assert.Contains("J101赠品", Sql($"SELECT Name FROM Web_OrderProduct WHERE OrderNumber = '{order}'"));
		// the coupon takes off its own amount (10), whatever amount the order form carries
		Sql("UPDATE Web_UserCoupon SET UserName = 'j101' WHERE Number = 'J101C'");
		// The first order emptied the cart, so this order holds three of the product: 3 × 50 =
		// 150.
		m.Get($"cart.aspx?act=buy&id={p}&count=3");
		order = Regex.Match(m.PostTo("cartend.aspx", ("login", "yes"), ("coupon", "J101C"), ("couponprice", "100")), @"orderid=(\d+)").Groups[1].Value;
		// The expected price is 150 − 10 = 140, and the coupon's number is kept on the order.
		Assert.Equal(new[] { "140.00", "J101C" }, Sql($"SELECT Price FROM Web_Order WHERE Number = '{order}'").Concat(Sql($"SELECT CouponNumber FROM Web_Order WHERE Number = '{order}'")));
	}

	/// <summary>Bids move the snatch price; a repeated, an out-of-range and a visitor's bid are refused.</summary>
	[Fact]
	public void SnatchBidsChangeThePrice()
	{
		// MinPrice 1 and MaxPrice 100 bound the bids. An accepted bid above FinalMaxPrice 50 is
		// recorded as 50, as the log check below shows.
		Sql("INSERT INTO Web_Snatch (name, Description, ProductID, MarketPrice, MinPrice, MaxPrice, FinalMaxPrice, score, StartDate, EndDate) VALUES ('J102夺宝', 'J102说明', 1, 2299, 1, 100, 50, 0, '2020-01-01', '2099-01-01')");
		string id = Q("SELECT id FROM Web_Snatch WHERE name = 'J102夺宝'");
		Assert.Contains("J102夺宝", Visitor().Get("snatchindex.aspx"));
		// A visitor who is not signed in is asked to log in instead of bidding.
		Assert.Contains("请登录", Visitor().Get($"snatch.aspx?id={id}&act=joinsnatch&price=10"));
		var b = Member("j102user");
		Assert.Contains("出价成功", b.Get($"snatch.aspx?id={id}&act=joinsnatch&price=10"));
		Assert.Contains("￥10", b.Get("js_snatchprice.aspx?id=" + id));
		Assert.Contains("您已经出过这个价格了", b.Get($"snatch.aspx?id={id}&act=joinsnatch&price=10"));
		// 500 is above MaxPrice 100.
		Assert.Contains("不在有效范围内", b.Get($"snatch.aspx?id={id}&act=joinsnatch&price=500"));
		// 80 is accepted, but it is recorded and shown as 50.
		Assert.Contains("出价成功", b.Get($"snatch.aspx?id={id}&act=joinsnatch&price=80"));
		Assert.Contains("￥50", b.Get("js_snatchprice.aspx?id=" + id));
		Assert.Equal(new[] { "10", "50" }, Sql($"SELECT Price FROM Web_SnatchLog WHERE SnatchID = {id} ORDER BY id"));
		Assert.Contains("j102user", b.Get("snatch.aspx?id=" + id));
	}

	/// <summary>A member joins a group buy (delivery list, order saved, count raised); joining twice is refused.</summary>
	[Fact]
	public void GroupBuyOrder()
	{
		Sql("INSERT INTO Web_GroupBuy (name, Content, ProductID, MarketPrice, Price, NeedPrice, MaxCount, Storage, StartDate, EndDate, OrderID) VALUES ('J103团购', 'J103说明', 2, 3299, 2799, 0, 5, 100, '2020-01-01', '2099-01-01', 0)");
		string id = Q("SELECT id FROM Web_GroupBuy WHERE name = 'J103团购'");
		var b = Member("j103user");
		Assert.Contains("J103团购", b.Get("groupbuy.aspx?id=" + id));
		Assert.Equal("团购进行中", b.Get($"groupbuy.aspx?id={id}&act=groupstatus"));
		var form = b.Get($"groupbuystep.aspx?id={id}&count=2");
		Assert.Contains("团购下单", form);
		Assert.Contains("name=\"rsex\" value=\"1\" checked=\"checked\" />先生", form);	// the orders' code for 先生
		Assert.Contains("上门自提", b.Get($"groupbuystep.aspx?act=delivery&id=0&gid={id}"));
		// Two at 2799 with self pickup gives 5598.00, plus a freight of 0.
		Assert.Contains("5598.00 + 0", b.Get($"groupbuystep.aspx?act=groupbuypayment&gid={id}&count=2&dll=Self&query="));
		(string, string)[] order = [("act", "save"), ("count", "2"), ("issame", "1"), ("receiver", "J103收货人"), ("rsex", "0"), ("addr", "北京"), ("delivery", "Self"), ("freight", "0"), ("paymethod", "Tenpay")];
		// The same order values are posted twice, and only the first post is accepted.
		Assert.Contains("订购成功", Send(b, $"groupbuystep.aspx?id={id}&count=2", order));
		Assert.Contains("您已经参加过此次团购", Send(b, $"groupbuystep.aspx?id={id}&count=2", order));
		Assert.Equal("J103收货人", Q($"SELECT ReceiveName FROM Web_GroupBuyLog WHERE GroupBuyID = {id}"));
		// BuyCount rises by the 2 ordered, not by the refused second attempt.
		Assert.Equal("2", Q($"SELECT BuyCount FROM Web_GroupBuy WHERE id = {id}"));
	}

	/// <summary>A guestbook message, a newsletter subscription (twice refused, then cancelled), a poll vote (twice refused).</summary>
	[Fact]
	public void MessageSubscriptionPoll()
	{
		var b = Visitor();
		// A guestbook post made with captchas off is accepted and then listed.
		Assert.Contains("留言发布成功", Send(b, "message.aspx", ("act", "gbook"), ("Title", "J106留言"), ("Content", "J106几天发货"), ("Email", "j106@example.com")));
		Assert.Contains("J106几天发货", b.Get("message.aspx"));
		SafeCode(site, () =>
		{
			Assert.Contains("验证码不正确", Send(b, "message.aspx", ("act", "gbook"), ("Title", "J106无码"), ("Content", "J106无码")));
			// The code is read once here and reused for both posts below.
			string code = Captcha(site, b);
			Assert.Contains("留言发布成功", Send(b, "message.aspx", ("act", "gbook"), ("Title", "J106有码"), ("Content", "J106有码"), ("verify", code)));
			Assert.Contains("验证码不正确", Send(b, "message.aspx", ("act", "gbook"), ("Title", "J106再发"), ("Content", "J106再发"), ("verify", code)));	// a code serves once
		}, "Message");
		(string, string)[] sub = [("username", "j106"), ("email", "j106@example.com"), ("subscriptioncategoryid", "1")];
		// The same subscription is posted twice: the second is refused, and only one row exists.
		Assert.Contains("订阅成功", Send(b, "subscription.aspx", [("act", "insert"), .. sub]));
		Assert.Contains("已有该信息的订阅记录", Send(b, "subscription.aspx", [("act", "insert"), .. sub]));
		Assert.Equal("1", Q("SELECT COUNT(*) FROM Web_Subscription WHERE Email = 'j106@example.com'"));
		Assert.Contains("退订成功", Send(b, "subscription.aspx", [("act", "delete"), .. sub]));
		Sql("INSERT INTO Web_Vote (Title, IsRadio, StartDate, EndDate, Count) VALUES ('J106调查', 1, '2020-01-01', '2099-01-01', 0)");
		string vote = Q("SELECT id FROM Web_Vote WHERE Title = 'J106调查'");
		// This is the vote's only option, so the id query returns exactly this row.
		Sql($"INSERT INTO Web_VoteOption (Name, VoteId, OrderId, Count) VALUES ('J106甲', {vote}, 1, 0)");
		string option = Q($"SELECT id FROM Web_VoteOption WHERE VoteId = {vote}");
		Assert.Contains("J106甲", b.Get("poll.aspx"));
		Assert.Contains("请选择您要投票的选项", Send(b, "poll.aspx", ("act", "poll"), ("vid", vote)));	// no option: refused, the vote still open
		Assert.Contains("投票成功", Send(b, "poll.aspx", ("act", "poll"), ("vid", vote), ("pid", option)));
		Assert.Contains("你已经投过票了", Send(b, "poll.aspx", ("act", "poll"), ("vid", vote), ("pid", option)));
		// Only the accepted vote was counted.
		Assert.Equal("1", Q($"SELECT Count FROM Web_VoteOption WHERE id = {option}"));
	}

	/// <summary>Shipping advices, all and by order number.</summary>
	[Fact]
	public void ShippingAdvices()
	{
		// The two advices have different order numbers, so the wd filter must keep only the
		// matching one.
		Sql("INSERT INTO Web_ShippingAdvice (OrderNumber, TrueName, ExpressCompany, ExpressNumber, SendDate, IsShow) VALUES ('J107A', '甲', '顺丰', 'SF107', '2024-05-01', 1)");
		Sql("INSERT INTO Web_ShippingAdvice (OrderNumber, TrueName, ExpressCompany, ExpressNumber, SendDate, IsShow) VALUES ('J107B', '乙', '圆通', 'YT107', '2024-05-02', 1)");
		var b = Visitor();
		Assert.True(b.Get("shippingadvice.aspx").Contains("SF107") && b.Html.Contains("YT107"));
		Assert.True(b.Get("shippingadvice.aspx?wd=J107B").Contains("YT107") && !b.Html.Contains("SF107"));
	}

	/// <summary>The script widgets for a visitor and for a member.</summary>
	[Fact]
	public void UserScriptWidgets()
	{
		Assert.Contains("登录", Visitor().Get("js_userinfo.aspx"));
		var b = Member("j108user");
		// The score is set directly, so the score widget's output is known.
		Sql("UPDATE Web_User SET Score = 120 WHERE Name = 'j108user'");
		Assert.Contains("欢迎您，j108user 普通会员", b.Get("js_userinfo.aspx"));
		Assert.Contains("普通会员", b.Get("js_usergradename.aspx"));
		Assert.Contains("document.write('120')", b.Get("js_userscore.aspx"));
	}

	/// <summary>Loose-diamond search by shape and colour, then the customisation steps to the summary with the shop's ring mount.</summary>
	[Fact]
	public void LooseDiamondsAndCustomisation()
	{
		Sql("INSERT INTO Web_Property (Name, TypeID, OrderID) VALUES ('钻石形状', 0, 1)");
		Sql("INSERT INTO Web_Property (Name, TypeID, OrderID) VALUES ('颜色', 0, 2)");
		Sql("INSERT INTO Web_PropertyValue (propertyID, Value) SELECT MAX(ID), 'J109心形' FROM Web_Property WHERE Name = '钻石形状'");
		Sql("INSERT INTO Web_PropertyValue (propertyID, Value) SELECT MAX(ID), 'J109D' FROM Web_Property WHERE Name = '颜色'");
		string a = Product("J109钻甲", 8000), c = Product("J109钻乙", 12000);
		string ring = Q("SELECT ID FROM Web_Product WHERE CategoryID = 201");	// the example data's mount
		// J109钻甲 gets both the shape and the colour, while J109钻乙 gets only the shape.
		Sql($"INSERT INTO Web_ProductValue (ProductID, ValueID) SELECT {a}, ID FROM Web_PropertyValue WHERE Value IN ('J109心形', 'J109D')");
		Sql($"INSERT INTO Web_ProductValue (ProductID, ValueID) SELECT {c}, ID FROM Web_PropertyValue WHERE Value = 'J109心形'");
		var b = Visitor();
		// Filtering by shape alone finds both diamonds.
		Assert.True(b.Get("luozuan.aspx?radiobutton=J109心形").Contains("共 2 颗") && b.Html.Contains("J109钻乙"));
		// Adding the colour leaves only 甲, and a non-numeric sprice does not stop the search.
		Assert.Contains("共 1 颗", b.Get("luozuan.aspx?radiobutton=J109心形&color=J109D&sprice=abc"));
		// The first customisation step links on to step 2 with both diamonds' IDs.
		Assert.Contains($"custom_2.aspx?ProductID={a},{c}", b.Get($"custom.aspx?ProductID={a}&radiobutton=J109心形"));
		Assert.Contains("18K金六爪戒托", b.Get($"custom_2.aspx?ProductID={a},{c}"));
		Assert.Contains($"custom_3.aspx?ProductID={a},{c},", b.Html);
		Assert.Contains("18K金六爪戒托", b.Get($"custom_3.aspx?ProductID={a},{c},{ring}"));
		// The market prices 8100 and 12100 (price plus 100, from Product) make 20200, so the mount
		// supplies the remaining 1999 of 22199.
		Assert.Contains("市场价合计：￥22199", b.Get($"custom_4.aspx?ProductID={a},{c},{ring}"));
	}

	/// <summary>The back office asks for Product.aspx?adminact=module (any case): queued pages are written to html/ and marked done;
	/// links to pages that are not published (product reviews) and sort links go to the shop's .aspx pages, and the logo links the home page from there too.</summary>
	[Fact]
	public void StaticPublishingWritesQueuedPages()
	{
		string id = Product("J110商品", 99);
		// These queue rows stand for one product page and one category page, neither marked done
		// yet.
		Sql($"INSERT INTO web_html (Name, DataID, PageID) VALUES ('Product', {id}, 0)");
		Sql("INSERT INTO web_html (Name, DataID, PageID) VALUES ('Category', 1, 0)");
		var b = Visitor();
		// Asking for a page with adminact=module, here with a capitalised name, publishes the
		// queued pages of that kind.
		b.Get("Product.aspx?adminact=module");
		b.Get("Category.aspx?adminact=module");
		var published = File.ReadAllText(Path.Combine(site.Web, $"html/product/product-{id}.html"));
		Assert.Contains("J110商品", published);
		// Review links in the published page lead to the .aspx page, rooted at /.
		Assert.Contains($"\"/productreview.aspx?id={id}\"", published);
		Assert.Contains("<a href='/index.aspx'><img", published);	// the logo's link, from html/product/
		Assert.Contains("/html/product/product-", File.ReadAllText(Path.Combine(site.Web, "html/category/category-1.html")));
		Assert.Contains("/category.aspx?sort=price&id=1\"", File.ReadAllText(Path.Combine(site.Web, "html/category/category-1.html")));	// sorting on the shop
		// Every queued row of the two kinds is now marked done.
		Assert.Equal("0", Q($"SELECT COUNT(*) FROM web_html WHERE isover = 0 AND Name IN ('Product', 'Category')"));
		// The published file is served from html/, and the live page still answers.
		Assert.Contains("J110商品", b.Get($"html/product/product-{id}.html"));
		Assert.Contains("J110商品", b.Get($"Product.aspx?id={id}"));
		Assert.Contains("静态页面", b.Get("createhtml.aspx"));
	}

	/// <summary>Template rules: BrineRioTemplateNew turns labels into engine loops (list, pager, fields cut with left), XTemplate turns the engine
	/// markup into a page of the named class, a module page for classes with a _module variant, TplPage for list.</summary>
	[Fact]
	public void TemplatesBecomePagesOfTheirClasses()
	{
		_ = site.Installed;
		string page(string name) => File.ReadAllText(Path.Combine(site.Web, "temp/default", name + ".aspx"));
		var category = page("category");
		Assert.Contains("Inherits=\"BrineRio.Web.category\"", category);
		// The category label becomes a productsearch table call whose arguments are filled from
		// the page's cid, pagenum, sortfield and sortdirect values.
		Assert.Contains("getTable(\"productsearch\", \"[\"+cid+\"],[\"+pagenum+\"],0,0,[\"+sortfield+\"],[\"+sortdirect+\"]", category);
		Assert.Contains("geturl(\"page\")", category);
		Assert.Contains("left((productsearch_member[\"name\"].ToString()),", category);
		// No label markup is left in any of the three compiled pages.
		Assert.DoesNotContain("{Web:", category + page("index") + page("product"));
		Assert.Contains("Inherits=\"BrineRio.Web.UI.TplPage\"", page("list"));
		var module = page("product_module");
		Assert.Contains("Inherits=\"BrineRio.Web.product_module\"", module);
		Assert.Contains("CreateHtml(ChangeUrl(templateBuilder.ToString(), html_id)", module);
		Assert.Contains("Inherits=\"BrineRio.Web.list_module\"", page("list_module"));
		// A served page links the default template's stylesheet.
		Assert.Contains("/template/default/css/style.css", Visitor().Get("about.aspx"));
	}
}
