using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

/// <summary>The member centre: a member signed in on the storefront uses member/*.aspx.</summary>
[Collection("site")]
public class MemberTests(Site site)
{
	/// <summary>
	/// site.Installed is read before every query; its value is discarded.
	/// </summary>
	List<string> Sql(string sql) { _ = site.Installed; return site.Sql(sql); }
	/// <summary>
	/// Single throws unless the query returns exactly one row, so each use also asserts uniqueness.
	/// </summary>
	string One(string sql) => Sql(sql).Single();
	/// <summary>
	/// Uppercase hex MD5 of the UTF-8 bytes. Member stores this for "pw" + name, and Profile checks
	/// a changed password against it.
	/// </summary>
	static string Md5(string s) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(s)));
	/// <summary>
	/// Joins the text of every alert('…') call in the page with |. An equality check therefore also
	/// proves exactly one alert was shown, and a page with no alert gives an empty string.
	/// </summary>
	static string Alert(string html) => string.Join("|", Regex.Matches(html, @"alert\('([^']*)'\)").Select(m => m.Groups[1].Value));
	// the posted name of the check box in the list row whose hidden id is value
	static string Box(Browser b, string value) => Regex.Match(b.Html, $"name=\"([^\"]*chkChoose)\" /><input type=\"hidden\" id=\"[^\"]*\" name=\"[^\"]*\" value=\"{value}\"").Groups[1].Value;
	/// <summary>
	/// Posts the loaded form with __EVENTTARGET set, raising that control's server event. values
	/// add or override fields.
	/// </summary>
	static string Click(Browser b, string target, params (string, string)[] values) => b.Post(null, [("__EVENTTARGET", target), .. values]);

	/// <summary>A member put in with SQL, signed in on the storefront's login page (password "pw" + name).</summary>
	Browser Member(string name)
	{
		// The member is unlocked, in group 1, with score 0 and true name 张 + name. The password
		// hash is for "pw" + name, which is the password posted at login below.
		Sql($"INSERT INTO Web_User (Name, Email, Password, GroupID, IsLock, Score, TrueName) VALUES ('{name}', '{name}@x.com', '{Md5("pw" + name)}', 1, 0, 0, '张{name}')");
		var b = site.NewBrowser();
		b.Get("login.aspx");
		b.Post(null, ("act", "login"), ("logintype", "0"), ("username", name), ("password", "pw" + name));
		return b;
	}

	/// <summary>
	/// Both prices of the order and its line are set to price, and the line copies its name from
	/// the Web_Product row product with a score of 5. status is stored as given; Home counts a
	/// status-0 order among orders awaiting payment.
	/// </summary>
	void Order(string user, string number, int status, int price, int product = 1) => Sql(
		"INSERT INTO Web_Order (Number, UserName, StatusID, IsCOD, Payment, Delivery, Price, NewProductPrice, ReceiveName, ReceiveAddress, ReceiveMobile, SendEmail) " +
		$"VALUES ('{number}', '{user}', {status}, 0, 'TenpayNew', 'Self', {price}, {price}, '收货人{number}', '人民路1号', '13800000000', '{user}@x.com'); " +
		"INSERT INTO Web_OrderProduct (OrderNumber, ProductID, TrueProductId, Name, Count, MemberPrice, OrderPrice, Score, UserName, IsChangeSale, IsFitting, PropertysID) " +
		$"SELECT '{number}', ID, ID, Name, 1, {price}, {price}, 5, '{user}', 0, 0, '' FROM Web_Product WHERE ID = {product}");

	/// <summary>Cards made in the back office: their numbers and passwords as the card list shows them.</summary>
	Dictionary<string, string> Cards(string kind, string page, string prefix)
	{
		// Each kind gets two cards worth 500, numbered from prefix + "0099". Callers use the
		// lowest and highest numbers as their two cards.
		var a = site.Admin();
		a.Get("weblogin/User_UserCard_Operate.aspx?id=" + kind);
		a.Post("btnAddSubmit", ("txtPrice", "500"), ("txtDispenseCount", "2"), ("txtNum01", prefix), ("txtNum02", "0099"));
		// The regex reads each list row's number cell and the password cell right after it.
		// ToDictionary throws if a number is listed twice.
		return Regex.Matches(a.Get($"weblogin/{page}.aspx"), $"<td>({prefix}0099\\d+)</td><td>(\\w+)</td>").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
	}

	/// <summary>Gives the member every card of the list (the back office's distribution).</summary>
	void Distribute(string page, string table, string prefix, string user)
	{
		// Every card whose number starts with prefix + "0099" goes to the member, one postback per
		// card.
		var id = One($"SELECT ID FROM Web_User WHERE Name = '{user}'");
		var a = site.Admin();
		foreach (var card in Sql($"SELECT ID FROM {table} WHERE Number LIKE '{prefix}0099%'"))
		{
			// The list is reloaded for each card, so each Click posts from a freshly loaded form
			// with the member chosen through ?id.
			a.Get($"weblogin/{page}.aspx?id={id}");
			Click(a, "btnDistribute", ("CheckedIDS", card));
		}
	}

	/// <summary>The home shows the member's figures, orders and notices; quick messages; the pager refuses a wrong page.</summary>
	[Fact]
	public void Home()
	{
		var b = Member("m79");
		Order("m79", "790001", 0, 100);
		// Each text is checked against a fresh load of the home page. The last text is the
		// unpaid-orders count of 1, from the status-0 order.
		foreach (var text in new[] { "欢迎您，m79", "790001", "欢迎光临本店", "待付款订单</a> (1)" })
			Assert.Contains(text, b.Get("member/index.aspx"));
		Assert.Contains("成功添加留言", b.Post("btnAddContent", ("txtContent", "快速留言一")));
		b.Get("member/index.aspx");
		b.Post("btnAddContent", ("txtContent", "快速留言二"));
		// Quick messages from the home page are stored as guestbook rows with MenuID 'ly'.
		Assert.Equal("2", One("SELECT COUNT(*) FROM Web_Gbook WHERE UserName = 'm79' AND MenuID = 'ly'"));
		b.Get("member/User_Gbook_Manage.aspx");
		// A page number that is not a number is refused with an alert.
		Assert.Equal("请输入正确的页码", Alert(b.Post("btnComfirmPage", ("txtPage", "x"))));
	}

	/// <summary>Profile with an area (the region lists as their script leaves them; the saved area is shown again and kept),
	/// password (a wrong old one first) and security question.</summary>
	[Fact]
	public void Profile()
	{
		var b = Member("m80");
		site.ControlScripts(b.Get("member/User_Informaion_Manage.aspx"));
		const string area = "ctl00$ContentPlaceHolder1$ddlAreaID_";	// 广东省 / 广州市 / 天河区
		Assert.Contains("修改成功", b.Post("btnEdit", ("txtTrueName", "李八十"), ("txtAddress", "南京路8号"), ("txtPostCode", "200001"), ("txtQQ", "808080"),
			(area + "Sel_0", "3"), (area + "Sel_1", "7"), (area + "Sel_2", "13"), (area + "hid03", "13")));
		b.Get("member/User_Informaion_Manage.aspx");
		b.Post("btnEdit");	// saved again as shown
		// UNION ALL lists the four values in this order. Saving the form again without changes
		// kept the text fields and area 13.
		Assert.Equal(new[] { "李八十", "南京路8号", "808080", "13" }, Sql("SELECT TrueName FROM Web_User WHERE Name = 'm80' UNION ALL SELECT Address FROM Web_User WHERE Name = 'm80' " +
			"UNION ALL SELECT QQ FROM Web_User WHERE Name = 'm80' UNION ALL SELECT AreaID FROM Web_User WHERE Name = 'm80'"));
		b.Get("member/User_Informaion_Manage.aspx");
		Assert.Contains("修改成功", b.Post("btnEdit", ("txtPostCode", "")));	// no post code: the fields after it are saved too
		Assert.Equal("808080", One("SELECT QQ FROM Web_User WHERE Name = 'm80'"));
		b.Get("member/User_Password_Manage.aspx");
		// With a wrong old password, the change is refused and the hash below is still the old
		// one.
		Assert.Equal("旧密码不正确", Alert(b.Post("btnChgPsw", ("txtOldPass", "bad"), ("txtPass01", "new80"), ("txtPass02", "new80"))));
		// Turns on the Web_InfoUrTyle row with Tyle 2. After that, a password change writes a line
		// to moblesend.log carrying that 2, the notice and the new password.
		Sql("UPDATE Web_InfoUrTyle SET IsOk = 1 WHERE Tyle = 2");
		b.Get("member/User_Password_Manage.aspx");
		Assert.Equal("密码修改成功", Alert(b.Post("btnChgPsw", ("txtOldPass", "pwm80"), ("txtPass01", "new80"), ("txtPass02", "new80"))));
		// The new hash is the MD5 of the new password alone, without the "pw" prefix used at
		// creation.
		Assert.Equal(Md5("new80"), One("SELECT Password FROM Web_User WHERE Name = 'm80'"));
		Assert.Contains("m80\t2\t您的密码已修改\tnew80", File.ReadAllText(Path.Combine(site.Web, "temp", "moblesend.log")));	// the SMS stand-in's log
		b.Get("member/User_Email_Manage.aspx");
		// StartsWith is used because the alert's text goes on after the success word.
		Assert.StartsWith("修改成功", Alert(b.Post("btnChgAnswer", ("drpQuestion", "我的小学名称？"), ("txtAnswer", "实验小学"))));
		Assert.Equal("实验小学", One("SELECT Answer FROM Web_User WHERE Name = 'm80' AND Question = '我的小学名称？'"));
	}

	/// <summary>Two addresses, one changed and one deleted; a wrong page number is refused.</summary>
	[Fact]
	public void Addresses()
	{
		var b = Member("m81");
		site.ControlScripts(b.Get("member/User_Address_Operate.aspx"));
		foreach (var (name, area) in new[] { ("收货甲", "5"), ("收货乙", "2") })	// the area as the region lists' script leaves it
		{
			b.Get("member/User_Address_Operate.aspx");
			b.Post("btnComfirm", ("txtName", name), ("txtEmail", "a@x.com"), ("txtAddress", name + "路"), ("txtPostCode", "100001"), ("txtMoblie", "13800000081"), ("ddlAreaID_hid03", area));
		}
		// Area 5 is stored as the path 1,5,-1,-1, with unfilled levels as -1.
		Assert.Equal("1,5,-1,-1", One("SELECT AreaName FROM Web_UserAddress WHERE Name = '收货甲'"));
		var ids = Sql("SELECT ID FROM Web_UserAddress WHERE UserName = 'm81' ORDER BY ID");
		Assert.Contains("收货乙路", b.Get("member/User_Address_Manage.aspx"));
		b.Get("member/User_Address_Operate.aspx?id=" + ids[0]);
		Assert.Contains("<option selected=\"selected\" value=\"5\">北京市</option>", b.Html);	// the saved area is shown again
		// Only the name is posted over the loaded edit form, so the other fields keep their
		// values.
		b.Post("btnComfirm", ("txtName", "收货丙"));
		b.Get("member/User_Address_Manage.aspx");
		// The second address is deleted by checking its row's box. Only the renamed first address
		// remains.
		b.Post("BtnDelete", (Box(b, ids[1]), "on"));
		Assert.Equal(new[] { "收货丙" }, Sql("SELECT Name FROM Web_UserAddress WHERE UserName = 'm81'"));
		// A non-numeric pageIndex is refused with the parameter-error alert.
		Assert.Equal("参数错误", Alert(b.Get("member/User_Address_Manage.aspx?pageIndex=x")));
	}

	/// <summary>Orders listed and searched, the detail with the gateway's request and the shipping advice (not to another member),
	/// payment chosen, two merged, one received.</summary>
	[Fact]
	public void Orders()
	{
		var b = Member("m82");
		Order("m82", "820001", 0, 100);
		Order("m82", "820002", 0, 50, 2);
		Order("m82", "820003", 3, 80, 3);
		Assert.Contains("820003", b.Get("member/User_UserOrder_Manage.aspx"));
		// Searching with status 0 leaves out 820003, whose status is 3, even though its number
		// matches.
		Assert.DoesNotContain("820003", b.Post("ctl00$ContentPlaceHolder1$btnSearch", ("txtOrder", "82000"), ("ddlOrderStatus", "0")));
		Sql("UPDATE Web_OrderProduct SET MemberPrice = 120 WHERE OrderNumber = '820001'");	// paid 100 of 120
		var detail = b.Get("member/User_UserOrder_Operate.aspx?OrderNumber=820001");
		// The detail line shows the 100.00 paid, not the member price of 120.
		Assert.Contains("<td>100.00</td><td>1</td>", detail);
		// (?s) lets .* cross line breaks. The gateway's form must carry the order number in
		// mch_vno.
		Assert.Matches("(?s)show_opentrans.cgi.*name=\"mch_vno\" value=\"820001\"", detail);
		Sql("INSERT INTO Web_ShippingAdvice (OrderNumber, UserName, TrueName, ExpressCompany, ExpressNumber, SendDate, IsShow) VALUES ('820003', 'm82', '收货人820003', '顺丰', 'SF820003', '2024-05-01', 1)");
		// The advice link is taken from the order detail of 820003. It opens for the owner and is
		// refused for another member.
		var advice = Regex.Match(b.Get("member/User_UserOrder_Operate.aspx?OrderNumber=820003"), @"User_ShippingAdvice_Operate_Dialog\.aspx\?id=\d+").Value;
		Assert.Contains("SF820003", b.Get("member/" + advice));
		var x = Member("m82x");
		Assert.Equal("发货单不存在", Alert(x.Get("member/" + advice)));
		// Clears the payment, so the dialog offers TenpayNew as a choice.
		Sql("UPDATE Web_Order SET Payment = '' WHERE Number = '820002'");
		var pay = b.Get("member/User_SelectPay_Dialog.aspx?OrderNumber=820002");
		Assert.Contains("value='TenpayNew'", pay);
		// The script path in the page starts with ../. Stripping that part fetches it from the
		// site root, with no sign-in.
		Assert.Contains("function CheckByRowID(", site.NewBrowser().Get(Regex.Match(pay, "src=\"\\.\\./([^\"]+\\.js)\"").Groups[1].Value));	// the rows' handlers
		Assert.Contains("window.close()", b.Post("btnSelect", ("CheckedIDS", "TenpayNew")));
		Assert.Equal("TenpayNew", One("SELECT Payment FROM Web_Order WHERE Number = '820002'"));
		Assert.DoesNotContain("value='TenpayNew'", site.NewBrowser().Get("member/User_SelectPay_Dialog.aspx?OrderNumber=820002"));	// a visitor is sent to log in
		x.Get("member/User_SelectPay_Dialog.aspx?OrderNumber=820002");
		x.Post("btnSelect", ("CheckedIDS", "Alipay"));	// not another member's order
		Assert.Equal("TenpayNew", One("SELECT Payment FROM Web_Order WHERE Number = '820002'"));
		b.Get("member/User_UserOrder_Merge.aspx");
		Assert.Contains("主订单和从订单是同一个订单", b.Post("btnMerge", ("txtToOrder", "820001"), ("txtFromOrder", "820001")));
		// After merging 820002 into 820001, a single order row is left, priced 150.00 = 100 + 50.
		Assert.Contains("合并成功", b.Post("btnMerge", ("txtToOrder", "820001"), ("txtFromOrder", "820002")));
		Assert.Equal(new[] { "150.00" }, Sql("SELECT Price FROM Web_Order WHERE Number IN ('820001', '820002')"));
		b.Get("member/User_UserOrder_Manage.aspx?OrderStatus=3");
		b.Get("member/User_UserOrder_Manage.aspx?OrderNumber=820003");
		// Listing status 3 and then opening 820003 by OrderNumber moves it to status 4.
		Assert.Equal("4", One("SELECT StatusID FROM Web_Order WHERE Number = '820003'"));
	}

	/// <summary>Two favourites added from the storefront, one removed; out-of-stock registrations listed and removed.</summary>
	[Fact]
	public void Favourites()
	{
		var b = Member("m83");
		// Adding product 2 to the favourites ends on the favourites list, which shows that
		// product's name.
		b.Get("cart.aspx?act=collect&id=1");
		Assert.Contains("华星智能手机 X2", b.Get("cart.aspx?act=collect&id=2"));
		Assert.EndsWith("/member/User_Collect_Manage.aspx", b.Address.AbsolutePath);
		// Deleting the favourite for product 1 leaves only product 2.
		b.Post("BtnDelete", (Box(b, One("SELECT ID FROM Web_UserCollect WHERE UserName = 'm83' AND ProductID = 1")), "on"));
		Assert.Equal(new[] { "2" }, Sql("SELECT ProductID FROM Web_UserCollect WHERE UserName = 'm83'"));
		var x = Member("m83x");
		x.Get("cart.aspx?act=collect&id=3");
		var box = Box(x, One("SELECT ID FROM Web_UserCollect WHERE UserName = 'm83x'"));
		x.Post("BtnDelete", (box, "on"), (box.Replace("chkChoose", "CheckBoxID"), One("SELECT ID FROM Web_UserCollect WHERE UserName = 'm83'")));	// the row's hidden id changed to the first member's favourite
		Assert.Equal(new[] { "2" }, Sql("SELECT ProductID FROM Web_UserCollect WHERE UserName = 'm83'"));
		foreach (var p in new[] { 1, 3 })
			Sql($"INSERT INTO Web_OutStock (UserName, ProductID, Count, Date, IsDeal) VALUES ('m83', {p}, 2, GETDATE(), 0)");
		Assert.Contains("华星轻薄笔记本", b.Get("member/Product_OutStock_List.aspx"));
		b.Post("BtnDelete", (Box(b, One("SELECT ID FROM Web_OutStock WHERE UserName = 'm83' AND ProductID = 3")), "on"));
		Assert.Equal(new[] { "1" }, Sql("SELECT ProductID FROM Web_OutStock WHERE UserName = 'm83'"));
		Assert.Equal("参数错误", Alert(b.Get("member/Product_OutStock_List.aspx?pageIndex=x")));
	}

	/// <summary>Two coupons bound by number (an empty number first, then a made-up one), one viewed and one deleted.</summary>
	[Fact]
	public void Coupons()
	{
		// The coupon takes 10 off at 84, is valid from 2020 to 2099, and applies to product 1.
		Sql("INSERT INTO Web_Coupon (Name, MinusPrice, NeedPrice, StartDate, EndDate, IsDel) VALUES ('满84减10', 10, 84, '2020-01-01', '2099-01-01', 0)");
		var coupon = One("SELECT ID FROM Web_Coupon WHERE Name = '满84减10'");
		Sql($"INSERT INTO Web_CouponProduct (CouponID, ProductID) VALUES ({coupon}, 1)");
		foreach (var n in new[] { "YH840001", "YH840002" })
			Sql($"INSERT INTO Web_UserCoupon (CouponID, Number, IsActive, IsDistribution, IsDel, IsUsed) VALUES ({coupon}, '{n}', 1, 0, 0, 0)");
		var b = Member("m84");
		b.Get("member/User_Coupon_Manage.aspx");
		Assert.Equal("请输入优惠券号", Alert(b.Post("btnBind", ("txtNumber", ""))));
		foreach (var n in new[] { "YH840001", "YH840002" })
		{
			b.Get("member/User_Coupon_Manage.aspx");
			Assert.Equal("绑定成功", Alert(b.Post("btnBind", ("txtNumber", n))));
		}
		b.Get("member/User_Coupon_Manage.aspx");
		// An unknown number is refused with the same message as an already-bound one.
		Assert.Equal("优惠券号无效或已被绑定", Alert(b.Post("btnBind", ("txtNumber", "YH849999"))));
		var ids = Sql("SELECT ID FROM Web_UserCoupon WHERE UserName = 'm84' ORDER BY ID");
		Assert.Contains("YH840002", b.Get("member/User_Coupon_Manage.aspx"));
		// Viewing the coupon shows its name, the 84.00 it needs and product 1's name.
		foreach (var text in new[] { "满84减10", "84.00", "华星智能手机 X1" })
			Assert.Contains(text, b.Get("member/User_Coupon_View.aspx?id=" + ids[0]));
		// btnReturn comes before the delete, so the delete is posted from the page it leads to.
		b.Post("btnReturn");
		b.Post("BtnDelete", (Box(b, ids[0]), "on"));
		Assert.Equal(new[] { "YH840002" }, Sql("SELECT Number FROM Web_UserCoupon WHERE UserName = 'm84'"));
	}

	/// <summary>A message read and answered, one more sent; two guestbook posts, one read and one deleted.</summary>
	[Fact]
	public void Messages()
	{
		var b = Member("m85");
		// An unread message from admin to m85. Viewing it below sets IsRead to 1.
		Sql("INSERT INTO Web_UserMsg (Title, Content, SendName, MsgTo, IsRead, IsDel) VALUES ('通知85', '欢迎85', 'admin', 'm85', 0, 0)");
		var msg = One("SELECT ID FROM Web_UserMsg WHERE MsgTo = 'm85'");
		Assert.Contains("通知85", b.Get("member/User_Message_Manage.aspx?Status=0"));
		Assert.Contains("欢迎85", b.Get("member/User_Message_View.aspx?id=" + msg));
		Assert.Equal("1", One("SELECT IsRead FROM Web_UserMsg WHERE ID = " + msg));
		b.Get("member/User_Message_Operate.aspx?id=" + msg);
		// Replying from the message's page sends a message to admin titled "RE: " plus the
		// original title.
		Assert.Equal("短信已发送", Alert(b.Post("btnSend", ("txtContent", "收到"))));
		b.Get("member/User_Message_Manage.aspx");
		// btnSend is posted once without fields, then again with the title and content of a new
		// message.
		b.Post("btnSend");
		b.Post("btnSend", ("txtTitle", "咨询85"), ("txtContent", "请问"));
		// Ordered by ID: the reply first, then the new message.
		Assert.Equal(new[] { "RE: 通知85", "咨询85" }, Sql("SELECT Title FROM Web_UserMsg WHERE SendName = 'm85' AND MsgTo = 'admin' ORDER BY ID"));
		Assert.Contains("咨询85", b.Get("member/User_Message_Manage.aspx?Status=2"));
		Assert.Equal("参数错误", Alert(b.Get("member/User_Message_Operate.aspx?id=x")));
		foreach (var t in new[] { "留言甲85", "留言乙85" })
		{
			b.Get("member/User_Gbook_Operate.aspx");
			// Each entry is posted from a fresh form. Only the first entry gets a reply, and only
			// the second is deleted.
			b.Post("btnEdit", ("rblMenuID", "1"), ("txtTitle", t), ("txtContent", t + "内容"), ("txtTelphone", "85"), ("txtEmail", "m85@x.com"));
		}
		var ids = Sql("SELECT ID FROM Web_Gbook WHERE UserName = 'm85' ORDER BY ID");
		// The reply is set directly in SQL, and the view then shows it to its owner.
		Sql($"UPDATE Web_Gbook SET IsRemark = 1, Remark = '已答复85', RemarkDate = GETDATE() WHERE ID = {ids[0]}");
		Assert.Contains("已答复85", b.Get("member/User_Gbook_View.aspx?id=" + ids[0]));
		Assert.DoesNotContain("已答复85", Member("m85x").Get("member/User_Gbook_View.aspx?id=" + ids[0]));	// not another member's entry
		b.Get("member/User_Gbook_Manage.aspx");
		b.Post("BtnDelete", (Box(b, ids[1]), "on"));
		// After deleting the second entry, only the first remains.
		Assert.Equal(new[] { ids[0] }, Sql("SELECT ID FROM Web_Gbook WHERE UserName = 'm85'"));
	}

	/// <summary>Own product and article reviews listed and viewed, one deleted; bought products await a review.</summary>
	[Fact]
	public void Reviews()
	{
		var b = Member("m86");
		// Two product reviews: the first passed, with a reply; the second neither passed nor
		// replied to. The list still shows the unpassed one.
		Sql("INSERT INTO Web_ProductReview (ProductID, UserName, Title, Content, Star, IsPass, IsRemark, IsDel, Remark, Date) VALUES (1, 'm86', '好用86', '很好', 5, 1, 1, 0, '谢谢86', GETDATE())");
		Sql("INSERT INTO Web_ProductReview (ProductID, UserName, Title, Content, Star, IsPass, IsRemark, IsDel, Date) VALUES (2, 'm86', '一般86', '还行', 3, 0, 0, 0, GETDATE())");
		foreach (var t in new[] { "文评甲86", "文评乙86" })
			Sql($"INSERT INTO Web_ArticleReview (ArticleID, UserName, Title, Content, Star, IsPass, IsRemark, IP, Date) SELECT MIN(ID), 'm86', '{t}', '有用', 4, 1, 0, '127.0.0.1', GETDATE() FROM Web_Article");
		// A status-5 order for product 3, which the awaiting-review page lists by name.
		Order("m86", "860001", 5, 60, 3);
		Assert.Contains("一般86", b.Get("member/User_ProductReview_Manage.aspx"));
		var review = b.Get("member/User_ProductReview_View.aspx?id=" + One("SELECT ID FROM Web_ProductReview WHERE Title = '好用86'"));
		Assert.Contains("谢谢86", review);
		var x = Member("m86x");
		// The same review ID opened by another member does not show the reply.
		Assert.DoesNotContain("谢谢86", x.Get("member/User_ProductReview_View.aspx?id=" + One("SELECT ID FROM Web_ProductReview WHERE Title = '好用86'")));	// not another member's review
		Assert.Contains("<img src=\"images/star.gif\"", review);	// the rating's stars
		Assert.Contains("华星轻薄笔记本", b.Get("member/User_NeedProductReview_Manage.aspx"));
		var ids = Sql("SELECT ID FROM Web_ArticleReview WHERE UserName = 'm86' ORDER BY ID");
		Assert.Contains("文评甲86", b.Get("member/User_ArticleReview_View.aspx?id=" + ids[0]));
		Assert.DoesNotContain("文评甲86", x.Get("member/User_ArticleReview_View.aspx?id=" + ids[0]));
		b.Post("btnReturn");
		b.Post("BtnDelete", (Box(b, ids[0]), "on"));
		// After deleting the first article review, only the second remains. A non-numeric id is
		// then refused.
		Assert.Equal(new[] { ids[1] }, Sql("SELECT ID FROM Web_ArticleReview WHERE UserName = 'm86'"));
		Assert.Equal("参数错误", Alert(b.Get("member/User_ArticleReview_View.aspx?id=x")));
	}

	/// <summary>With score conversion switched on, score goes twice into the member card (a wrong amount first); both logs show it.</summary>
	[Fact]
	public void Score()
	{
		var a = site.Admin();
		a.Get("weblogin/System_Config_Operate.aspx");
		// Saves the site configuration with ddlScoreToPrice at 0, the setting under which the
		// conversions below go through.
		a.Post("btnSubmit", ("fckCopyRight", "版权所有"), ("fckProtocol", "注册即表示同意本站会员协议。"), ("ddlScoreToPrice", "0"));
		var b = Member("m87");
		Sql("UPDATE Web_User SET Score = 500 WHERE Name = 'm87'");
		// A member card worth 0, which the conversions fill.
		Sql("INSERT INTO Web_UserCard (Number, UserName, CardPrise, IsLock, IsDel) VALUES ('8700000087', 'm87', 0, 0, 0)");
		b.Get("member/User_UserScore_Manage.aspx");
		// 150 is refused for not being a multiple of 100, and empty input is refused next.
		Assert.Equal("转换的积分必须是100的整数倍。", Alert(b.Post("btnChange", ("txtScore", "150"))));
		b.Get("member/User_UserScore_Manage.aspx");
		Assert.Equal("输入积分的必须大于0的！", Alert(b.Post("btnChange", ("txtScore", ""))));
		foreach (var s in new[] { "200", "100" })
		{
			b.Get("member/User_UserScore_Manage.aspx");
			b.Post("btnChange", ("txtScore", s));
		}
		// 500 - 200 - 100 leaves 200 score. The card's 3.00 from 300 points means 100 points make
		// 1.00, matching the 100 to 1.00 row of the conversion log.
		Assert.Equal("200", One("SELECT Score FROM Web_User WHERE Name = 'm87'"));
		Assert.Equal("3.00", One("SELECT CardPrise FROM Web_UserCard WHERE UserName = 'm87'"));
		Assert.Equal(new[] { "200", "100" }, Sql("SELECT Score FROM Web_UserScoreBuyLog WHERE UserName = 'm87' ORDER BY ID"));
		Assert.Matches("<td>100</td><td>1.00</td>", b.Get("member/User_ScoreBuyLog_View.aspx"));
		Assert.Contains("<td>300</td><td>100</td>", b.Get("member/User_UserScoreLog_View.aspx"));
	}

	/// <summary>A point card bound (a wrong password first), its password changed, an order paid with it, one refused for want of money.</summary>
	[Fact]
	public void PointCards()
	{
		var cards = Cards("UserCard", "User_UserCard_Manage", "8801");
		// Keys.Min and Keys.Max pick the two card numbers. The first card is bound, and the other
		// only lends a wrong password.
		var (card, other) = (cards.Keys.Min(), cards.Keys.Max());
		var b = Member("m88");
		Order("m88", "880001", 0, 120);
		Order("m88", "880002", 0, 450);
		b.Get("member/User_UserCard_Manage.aspx");
		b.Post("btnChangeUserCard");
		// The other card's password is refused for this number.
		Assert.Equal("会员卡密码不正确", Alert(b.Post("btnOK", ("txtNumber", card), ("txtPassword", cards[other]))));
		b.Get("member/User_ChangeUserCard_Mange.aspx");
		// The correct password binds the card, and the answer shows its number.
		Assert.Contains(card, b.Post("btnOK", ("txtNumber", card), ("txtPassword", cards[card])));
		b.Post("btnChangePassword");
		Assert.Equal("旧密码不正确", Alert(b.Post("btnChgPsw", ("txtOldPass", "bad"), ("txtPass01", "card88"), ("txtPass02", "card88"))));
		b.Get("member/User_UserCardPassword.aspx?id=" + card);
		// Changes the card's password to card88. From then on, the original password is refused at
		// payment.
		b.Post("btnChgPsw", ("txtOldPass", cards[card]), ("txtPass01", "card88"), ("txtPass02", "card88"));
		Assert.Contains("用会员卡支付", b.Get("member/User_UserOrder_Operate.aspx?OrderNumber=880001"));
		b.Get("member/User_UserCard_Payment.aspx?number=880001");
		Assert.Equal("会员卡密码不正确", Alert(b.Post("btnSubmit", ("txtPassword", cards[card]))));
		Assert.Equal("支付成功", Alert(b.Post("btnSubmit", ("txtPassword", "card88"))));
		b.Post("btnSubmit", ("txtPassword", "card88"));	// sent once more: the order is paid already
		b.Get("member/User_UserCard_Payment.aspx?number=880002");
		// The card has 500 - 120 = 380 left, so the 450 order is refused for want of money.
		Assert.Equal("会员卡余额不足", Alert(b.Post("btnSubmit", ("txtPassword", "card88"))));
		// Ordered by number: 880001 paid (1), 880002 still unpaid (0).
		Assert.Equal(new[] { "1", "0" }, Sql("SELECT StatusID FROM Web_Order WHERE UserName = 'm88' ORDER BY Number"));
		Assert.Equal("380.00", One($"SELECT CardPrise FROM Web_UserCard WHERE Number = '{card}'"));
		Assert.Contains("<td>120.00</td>", b.Get("member/User_UserCardLog_View.aspx"));
	}

	/// <summary>Two price cards given to the member; one goes into the member card (none chosen, then a wrong password first).</summary>
	[Fact]
	public void PriceCards()
	{
		var cards = Cards("PriceCard", "User_PriceCard_Manage", "8901");
		var b = Member("m89");
		// m89's member card starts at 10. Recharging a 500 price card below brings it to 510.00.
		Sql("INSERT INTO Web_UserCard (Number, UserName, CardPrise, IsLock, IsDel) VALUES ('8900000089', 'm89', 10, 0, 0)");
		Distribute("User_PriceCard_Manage", "Web_Card", "8901", "m89");
		var card = cards.Keys.Min();
		var id = One($"SELECT ID FROM Web_Card WHERE Number = '{card}'");
		Assert.Contains(cards.Keys.Max(), b.Get("member/User_PriceCardNotUsed_Manage.aspx"));
		// Clicking add with no card checked is refused, so the list is reloaded before the box is
		// checked.
		Assert.Equal("请选择一张充值卡", Alert(Click(b, "ctl00$ContentPlaceHolder1$btnAdd")));
		b.Get("member/User_PriceCardNotUsed_Manage.aspx");
		// Checking the card opens the recharge form, which shows the member card 8900000089 as the
		// target.
		Assert.Contains("8900000089", Click(b, "ctl00$ContentPlaceHolder1$btnAdd", (Box(b, id), "on")));
		Assert.Equal("充值卡密码错误！", Alert(b.Post("btnOK", ("txtPassword", "bad"))));
		b.Get("member/User_ChangeCard_Operate.aspx?id=" + id);
		Assert.Contains(card, b.Post("btnOK", ("txtPassword", cards[card])));
		Assert.EndsWith("/User_PriceCard_Manage.aspx", b.Address.AbsolutePath);
		Assert.Equal("510.00", One("SELECT CardPrise FROM Web_UserCard WHERE Number = '8900000089'"));
		// The recharged price card is marked RechargeStatus 1.
		Assert.Equal("1", One($"SELECT RechargeStatus FROM Web_Card WHERE ID = {id}"));
		var x = Member("m89x");
		var own = One($"SELECT ID FROM Web_Card WHERE Number = '{cards.Keys.Max()}'");
		Sql($"UPDATE Web_Card SET UserName = 'm89x' WHERE ID = {own}");
		foreach (var page in new[] { "User_PriceCardNotUsed_Manage", "User_PriceCard_Manage", "User_UserCard_Manage" })
		{
			x.Get($"member/{page}.aspx");
			var box = Box(x, own);
			x.Post("BtnDelete2", (box, "on"), (box.Replace("chkChoose", "CheckBoxID"), id));	// the row's hidden id changed to the first member's card
			Sql($"UPDATE Web_Card SET RechargeStatus = 1 WHERE ID = {own}");	// on the recharged list from here
		}
		// None of the three delete posts took id from m89, and own now belongs to m89x, so m89
		// holds only id.
		Assert.Equal(new[] { id }, Sql("SELECT ID FROM Web_Card WHERE UserName = 'm89'"));
	}

	/// <summary>Two shop cards given to the member; an order paid with one (a wrong password first); its log.</summary>
	[Fact]
	public void ShopCards()
	{
		var cards = Cards("ShopCard", "User_ShopCard_Manage", "9001");
		var card = cards.Keys.Min();
		var b = Member("m90");
		// Both shop cards go to m90. Payment uses the lower number, and the list shows the higher
		// one.
		Distribute("User_ShopCard_Manage", "Web_ShopCard", "9001", "m90");
		Order("m90", "900001", 0, 120);
		Assert.Contains(cards.Keys.Max(), b.Get("member/User_ShopCard_Manage.aspx"));
		b.Get("member/User_ShopCard_Payment.aspx?number=900001");
		// The payment page offers the member's card by its number.
		Assert.Contains($">{card}</option>", b.Html);
		Assert.Equal("购物卡号或密码不正确", Alert(b.Post("btnSubmit", ("txtCardNumber", card), ("txtPassword", "bad"))));
		b.Get("member/User_ShopCard_Payment.aspx?number=900001");
		Assert.Equal("支付成功", Alert(b.Post("btnSubmit", ("txtCardNumber", card), ("txtPassword", cards[card]))));
		b.Post("btnSubmit", ("txtCardNumber", card), ("txtPassword", cards[card]));	// sent once more: the order is paid already
		Assert.Equal("1", One("SELECT StatusID FROM Web_Order WHERE Number = '900001'"));
		// The card had 500 and paid the 120 order once, leaving 380.00. The repeated post changed
		// nothing.
		Assert.Equal("380.00", One($"SELECT CardPrise FROM Web_ShopCard WHERE Number = '{card}'"));
		Assert.Contains("900001", b.Get("member/User_ShopCardLog_View.aspx?Number=" + card));
		var x = Member("m90x");
		var own = One($"SELECT ID FROM Web_ShopCard WHERE Number = '{cards.Keys.Max()}'");
		Sql($"UPDATE Web_ShopCard SET UserName = 'm90x' WHERE ID = {own}");
		x.Get("member/User_ShopCard_Manage.aspx");
		var box = Box(x, own);
		x.Post("BtnDelete2", (box, "on"), (box.Replace("chkChoose", "CheckBoxID"), One($"SELECT ID FROM Web_ShopCard WHERE Number = '{card}'")));	// the row's hidden id changed to the first member's card
		Assert.Equal(new[] { card }, Sql("SELECT Number FROM Web_ShopCard WHERE UserName = 'm90'"));
	}

	/// <summary>The captcha image and its cookie; an ad's click is counted, then the visitor goes on to the ad's address.</summary>
	[Fact]
	public void CaptchaAndAdClicks()
	{
		_ = site.Installed;
		// Redirects and cookies are turned off, so the raw Location and Set-Cookie headers can be
		// read.
		var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false }) { BaseAddress = new Uri(site.Url) };
		var res = http.GetAsync("member/VerifyImg.aspx").Result;
		// A GIF image starts with the ASCII bytes GIF.
		Assert.Equal("GIF", Encoding.ASCII.GetString(res.Content.ReadAsByteArrayAsync().Result, 0, 3));
		Assert.Matches("VerifyCodeArticle=[0-9a-f]{32};", string.Join(";", res.Headers.GetValues("Set-Cookie")));	// a key; the code stays on the server
		Sql("INSERT INTO Web_Ads (Name, Mark, Hits, IsAct, IsDel, QueryArray) VALUES ('广告91', 'ad91', 0, 1, 0, '1,a91.gif,http://ads.example/91,广告91')");
		// The target address is passed base64-encoded in uri.
		var uri = Convert.ToBase64String(Encoding.UTF8.GetBytes("/product.aspx?id=1"));
		foreach (var mark in new[] { "ad91", "ad91", "none91" })
		{
			res = http.GetAsync($"member/Advertisement_Ads_ClickCount.aspx?mark={mark}&uri={uri}").Result;
			// Every mark, known or not, redirects to the site address. Only the two ad91 requests
			// are counted, giving 2 hits.
			Assert.EndsWith("/product.aspx?id=1", res.Headers.Location.ToString());
		}
		Assert.Equal("2", One("SELECT Hits FROM Web_Ads WHERE Mark = 'ad91'"));
		var ad = Convert.ToBase64String(Encoding.UTF8.GetBytes("http://ads.example/91"));	// an outside address: only where it is the ad's own link
		Assert.Equal("http://ads.example/91", http.GetAsync($"member/Advertisement_Ads_ClickCount.aspx?mark=ad91&uri={ad}").Result.Headers.Location?.ToString());
		// An unknown mark is not redirected to that outside address.
		Assert.NotEqual("http://ads.example/91", http.GetAsync($"member/Advertisement_Ads_ClickCount.aspx?mark=none91&uri={ad}").Result.Headers.Location?.ToString());
	}

	/// <summary>The forum's sign-on call-back; a test server plays the forum and checks the shop's signatures.</summary>
	[Fact]
	public void ForumSignOn()
	{
		// Binding port 0 lets the system choose a free port. It is released at once so
		// HttpListener can take it.
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add($"http://127.0.0.1:{port}/");
		listener.Start();
		var bad = new List<string>();
		// Answers the shop's forum calls on a background task until the listener stops.
		_ = Task.Run(() =>
		{
			while (listener.IsListening)
			{
				var c = listener.GetContext();
				var q = c.Request.QueryString;
				// Rebuilds the signature: every parameter but sig, sorted ordinally, joined as
				// key=value with no separator, followed by SEC92. The lowercase MD5 of that must
				// equal sig, and each call that fails is recorded by its method.
				var keys = q.AllKeys.Where(k => k != "sig").OrderBy(k => k, StringComparer.Ordinal);
				if (q["method"] != null && Md5(string.Concat(keys.Select(k => k + "=" + q[k])) + "SEC92").ToLower() != q["sig"]) bad.Add(q["method"]);
				// Only token TOK92 gets a session for forum user f92. Users.GetInfo returns his
				// password hash and email, and any other call gets an error response.
				string body = q["method"] == "Auth.GetSession" && q["auth_token"] == "TOK92"
					? "<auth_getSession_response><session_key>SK92</session_key><uid>92</uid><user_name>f92</user_name></auth_getSession_response>"
					: q["method"] == "Users.GetInfo" ? $"<users_getInfo_response><user><password>{Md5("f92pw")}</password><email>f92@forum.example</email></user></users_getInfo_response>" : "<error_response />";
				var bytes = Encoding.UTF8.GetBytes(body);
				c.Response.ContentLength64 = bytes.Length;	// as a web server answers a short page: kept alive for the next call
				c.Response.OutputStream.Write(bytes);
				c.Response.Close();
			}
		});
		try
		{
			var a = site.Admin();
			a.Get("weblogin/System_Api_Operate.aspx");
			// Registers the test server as the forum, with key KEY92 and secret SEC92. These are
			// the values the signatures above are checked against.
			a.Post("btnAdd", ("txtPath", $"http://127.0.0.1:{port}/"), ("txtCount", "KEY92"), ("txtStyle", "SEC92"));
			var b = site.NewBrowser();
			// An unknown token sends the visitor to the forum's login page with the shop's
			// api_key.
			b.Get("member/dzapi.aspx?auth_token=BAD92&next=/member/index.aspx");
			Assert.Equal($"http://127.0.0.1:{port}/login.aspx?api_key=KEY92", b.Address.ToString());
			for (int i = 0; i < 3; i++)	// each sign-on asks the forum twice: its answers must be closed, or later calls wait for a connection
				Assert.Contains("欢迎您，f92", site.NewBrowser().Get("member/dzapi.aspx?auth_token=TOK92&next=/member/index.aspx"));
			// The sign-on created the shop member f92 with the forum's email.
			Assert.Equal("f92@forum.example", One("SELECT Email FROM Web_User WHERE Name = 'f92'"));
			Assert.Empty(bad);
		}
		finally { listener.Stop(); }
	}
}
