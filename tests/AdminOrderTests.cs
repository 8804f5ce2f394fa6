using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

/// <summary>Back office: orders.</summary>
[Collection("site")]
public class AdminOrderTests(Site site)
{
	static readonly SmtpSink sink = new();
	string Q(string sql) => site.Sql(sql).FirstOrDefault();
	static string Click(Browser b, string target, params (string, string)[] values) => b.Post(null, values.Prepend(("__EVENTTARGET", target)).ToArray());
	static string Alert(string html) => Regex.Match(html, @"alert\('([^']*)'").Groups[1].Value;
	static string[] Found(string html) => Regex.Matches(html, @"Order_Order_View.aspx\?id=(\d+)").Select(m => m.Groups[1].Value).Distinct().Order().ToArray();

	/// <summary>An order placed on the storefront by a new shopper (as in StorefrontAccountTests.ShopperChecksOutWithSelfPickupAndTenpay): product 2 (its true product 2), self pickup, Tenpay.</summary>
	string StoreOrder(string user)
	{
		_ = site.Installed;
		var b = site.NewBrowser();
		b.Get("register.aspx");
		b.Submit("regForm", ("txtUID", user), ("txtEmail", user + "@example.com"), ("txtPass01", "secret1"));
		b.Get("cart.aspx?act=buy&id=2&count=1");
		b.Get("cartstep.aspx?act=getCurrentAddr");
		b.Post(null, ("txtName", "店" + user), ("rsex", "1"), ("area_nation", "1"), ("area_province", "-1"), ("area_city", "-1"), ("area_county", "-1"), ("txtAddress", "长安街2号"), ("txtMoblie", "13800000001"));
		b.Get("cartstep.aspx?act=getPayAndDly");
		b.Post(null, ("delivery", "Self"), ("paymethod", "TenpayNew"));
		return Regex.Match(b.PostTo("cartend.aspx", ("login", "yes"), ("orderRemark", user)), @"orderid=(\d+)").Groups[1].Value;
	}

	/// <summary>A member as the member pages leave one.</summary>
	void Member(string name)
	{
		_ = site.Installed;
		site.Sql($"INSERT INTO Web_User (Name, TrueName, Email, GroupID, Score) VALUES ('{name}', '真{name}', '{name}@example.com', 1, 10)");
	}

	/// <summary>The phone order wizard for a member (or a guest when null): true products with counts, receiver, delivery (first without a choice),
	/// payment, no package, no card, an admin remark, finish; the new order's number.</summary>
	string PhoneOrder(string member, string receiver, params (int id, int count)[] items) => PhoneOrder(member, receiver, new[] { ("txtAdminRemark", "电话" + receiver) }, out _, items);

	/// <summary>The same, with the values posted on the remarks step; finish: the finish page that step shows.</summary>
	string PhoneOrder(string member, string receiver, (string, string)[] remarks, out string finish, params (int id, int count)[] items)
	{
		var b = site.Admin();
		b.Get("weblogin/Order_Order_Manage.aspx");
		Click(b, "btnAdd");
		b.Post("btnNext", member == null ? ("txtGuest", "散客" + receiver) : ("CheckedIDS", member));
		b.Post("btnSearch");
		foreach (var (id, _) in items) Click(b, "btnAddToCart", ("CheckedIDS", id.ToString()));
		Click(b, "btnViewCart");
		Click(b, "btnUpdateCart", Regex.Matches(b.Html, "name=\"([^\"]*txtCount)\"").Select((m, i) => (m.Groups[1].Value, items[i].count.ToString())).ToArray());
		Click(b, "btnNextPage");
		b.Post("btnNextPage", ("txtName", receiver), ("txtAddress", receiver + "路1号"), ("txtEmail", (member ?? "guest") + "@example.com"));
		Assert.Equal("请选择配送方式！", Alert(b.Post("btnNextPage")));
		b.Post("btnNextPage", ("CheckedIDS", "Self"), ("DeliveryID", "1"));
		b.Post("btnNextPage", ("CheckedIDS", "TenpayNew"));
		for (int i = 0; i < 2; i++) b.Post("btnNextPage");	// package, card
		finish = b.Post("btnNextPage", remarks);
		return Regex.Match(b.Post("btnNextPage"), @"Order_Order_View.aspx\?id=(\d+)").Groups[1].Value;
	}

	/// <summary>Moves an order to each status in turn on its page.</summary>
	static void Move(Browser b, string number, params string[] statuses)
	{
		foreach (var s in statuses)
		{
			b.Get("weblogin/Order_Order_View.aspx?id=" + number);
			Assert.Equal("操作成功！", Alert(b.Post("btnChangeOrderState", ("cblOrderState", s), ("txtTransferOrderNumber", "SF" + number[^4..]))));
		}
	}

	/// <summary>Orders found by number, member, receiver (once with a price that is no number); only void ones deleted; export.</summary>
	[Fact]
	public void ListSearchDeleteExport()
	{
		Member("j39user");
		string s = StoreOrder("j39shop"), p = PhoneOrder("j39user", "甲三九", (1, 1)), g = PhoneOrder(null, "乙三九", (4, 2));
		var b = site.Admin();
		Assert.Subset(Found(b.Get("weblogin/Order_Order_Manage.aspx")).ToHashSet(), new[] { s, p, g }.ToHashSet());
		Assert.Equal(new[] { p }, Found(b.Post("btnSearch", ("txtNumber", p))));
		Assert.Equal(new[] { s }, Found(b.Post("btnSearch", ("txtNumber", ""), ("txtUserName", "j39shop"))));
		Assert.Equal("最低金额必须是数字！", Alert(b.Post("btnSearch", ("txtUserName", ""), ("txtPriceMin", "abc"))));
		Assert.Equal(new[] { p, g }.Order(), Found(b.Post("btnSearch", ("txtReceiveName", "三九"), ("ddlDelivery", "Self"))));
		Assert.Equal("只能删除已完成或已取消的订单！", Alert(Click(b, "btnDel", ("CheckedIDS", g))));
		Move(b, g, "-2");
		b.Get("weblogin/Order_Order_Manage.aspx");
		Click(b, "btnDel", ("CheckedIDS", g));
		Assert.Empty(site.Sql($"SELECT Number FROM Web_Order WHERE Number = '{g}'"));
		string g2 = PhoneOrder(null, "丙三九", (4, 1));	// two chosen at once: the void one goes, the unpaid one stays
		Move(b, g2, "-2");
		b.Get("weblogin/Order_Order_Manage.aspx");
		Click(b, "btnDel", ("CheckedIDS", g2 + "," + p));
		Assert.Equal(new[] { p }, site.Sql($"SELECT Number FROM Web_Order WHERE Number IN ('{g2}', '{p}')"));
		string xls = Click(b, "btnOutput", ("CheckedIDS", s + "," + p));
		Assert.Contains("'" + s, xls);
		Assert.Contains("甲三九路1号", xls);
		Assert.Contains("店j39shop", xls);
		site.Sql($"UPDATE Web_Order SET ReceiveSex = 2 WHERE Number = '{p}'");	// a female receiver (rsex 2 on the storefront)
		Assert.Contains("> 女</td>", b.Get("weblogin/Order_Order_Export.aspx?OrderNumber=" + p));
	}

	/// <summary>An order moved through its statuses (once to the one it has): shipping takes stock, makes a delivery note and
	/// mails the buyer; finishing adds the order's score (set on the page); remark, price changes and their log, shipping advice.
	/// (Storefront orders pick up other tests' promotion gifts, whose stock may run out: a phone order here.)</summary>
	[Fact]
	public void ViewAndMoveThroughStatuses()
	{
		Member("j40user");
		string n = PhoneOrder("j40user", "壬四零", (3, 1)), view = "weblogin/Order_Order_View.aspx?id=" + n;
		var b = site.Admin();
		b.Get("weblogin/System_EmailConfig_Operate.aspx?id=1");
		b.Post("btnEdit", ("txtSmtp", "127.0.0.1"), ("txtPort", sink.Port.ToString()), ("cbIsUsed", "on"));
		b.Get("weblogin/System_Config_Operate.aspx");
		b.Post("btnSubmit", ("rblWhenOrderOperate_Shipments", "0"));	// 发货时发邮件：是
		string store = Q("SELECT Store FROM Web_TrueProduct WHERE ID = 3");
		Assert.Contains("壬四零路1号", b.Get(view));
		b.Post("jfButton", ("txtScore", "50"));
		Assert.Equal("请选择新的订单状态！", Alert(b.Post("btnChangeOrderState", ("cblOrderState", "0"))));
		b.Post("btnChangeAdminRemark", ("txtAdminRemark", "周末送货"));
		b.Post("btnChangeAdminRemark");	// saved again as shown
		Assert.Equal("周末送货", Q($"SELECT AdminRemark FROM Web_Order WHERE Number = '{n}'"));
		foreach (var price in new[] { "3000", "2888.5" })
		{
			b.Get(view);
			b.Post("btnChangeOrderPrice");
			b.Post("btnOK", ("txtNewPrice", price), ("txtRemark", "老客户" + price));
		}
		Assert.Equal("2888.50", Q($"SELECT Price FROM Web_Order WHERE Number = '{n}'"));
		Assert.Contains("老客户3000", b.Post("btnViewLog"));
		Assert.Contains("老客户2888.5", b.Html);
		site.Sql($"UPDATE Web_Order SET UserRemark = '买家留言' WHERE Number = '{n}'");
		Move(b, n, "1", "2", "3");
		Assert.Equal("买家留言|周末送货", Q($"SELECT UserRemark + '|' + AdminRemark FROM Web_Order WHERE Number = '{n}'"));	// the status changes keep both remarks
		Assert.Equal("1", Q($"SELECT IsOut FROM Web_Order WHERE Number = '{n}'"));
		Assert.Equal(int.Parse(store) - 1 + "", Q("SELECT Store FROM Web_TrueProduct WHERE ID = 3"));
		Assert.Equal("SF" + n[^4..], Q($"SELECT TransferOrderNumber FROM Web_OrderInvoice WHERE OrderNumber = '{n}'"));
		sink.Body("j40user@example.com");	// the shipping mail (its content: the one whose ID is the new status)
		Move(b, n, "4", "5");
		Assert.Equal("60", Q("SELECT Score FROM Web_User WHERE Name = 'j40user'"));	// 10 + 50
		Assert.Equal("50", Q($"SELECT Sum FROM Web_UserScoreLog WHERE UserName = 'j40user' AND IsOut = 0 AND Description LIKE '%{n}%'"));	// earned
		b.Get(view);
		b.Post("btnAddShippingAdvice");
		Assert.Contains("Product_ShippingAdvice_Operate.aspx?OrderNumber=" + n, b.Address.ToString());
	}

	/// <summary>A guest's order and a member's order by phone (each once without a delivery); prices, products, who and where.</summary>
	[Fact]
	public void OrderByPhone()
	{
		Member("j41user");
		string g = PhoneOrder(null, "丙四一", (1, 1), (4, 3)), m = PhoneOrder("j41user", "丁四一", (3, 1));
		Assert.Equal("|散客丙四一|丙四一|Self|TenpayNew", Q($"SELECT UserName + '|' + SendName + '|' + ReceiveName + '|' + Delivery + '|' + Payment FROM Web_Order WHERE Number = '{g}'"));
		Assert.Equal(new[] { "2386.00", "5499.00" }, new[] { g, m }.Select(n => Q($"SELECT Price FROM Web_Order WHERE Number = '{n}'")));	// 1999 + 3 × 129
		Assert.Equal(new[] { "1", "3" }, site.Sql($"SELECT Count FROM Web_OrderProduct WHERE OrderNumber = '{g}' ORDER BY ProductID"));
		Assert.Equal("j41user|真j41user|丁四一路1号|电话丁四一", Q($"SELECT UserName + '|' + SendName + '|' + ReceiveAddress + '|' + AdminRemark FROM Web_Order WHERE Number = '{m}'"));
		// with an invoice at a 10% tax: the total the finish page shows (and takes from a card) is the price saved
		var b = site.Admin();
		b.Get("weblogin/System_Config_Operate.aspx");
		b.Post("btnSubmit", ("txtOrderTax", "10"));
		string t = PhoneOrder("j41user", "戊四一", new[] { ("chkIsInvoice", "on"), ("txtInvoiceHead", "某公司") }, out string finish, (3, 1));
		string total = Regex.Match(finish, "id=\"lblTotlePrice\">([^<]*)<").Groups[1].Value;
		b.Get("weblogin/System_Config_Operate.aspx");
		b.Post("btnSubmit", ("txtOrderTax", "0"));
		Assert.Equal(6048.9m, decimal.Parse(Q($"SELECT Price FROM Web_Order WHERE Number = '{t}'")));	// 5499 + 549.9
		Assert.Equal(6048.9m, decimal.Parse(total));
	}

	/// <summary>An order's products edited (a count that is no number once), one added, one removed, its payment and receiver changed;
	/// the variant steps (delivery, package, card, remarks with an invoice, finish) make an order too.</summary>
	[Fact]
	public void EditOrder()
	{
		Member("j42user");
		string n = PhoneOrder("j42user", "癸四二", (2, 1));
		var b = site.Admin();
		b.Get("weblogin/Order_Order_View.aspx?id=" + n);
		b.Post("btnChangeCart");
		string count = Regex.Match(b.Html, "name=\"([^\"]*txtCount)\"").Groups[1].Value;
		Assert.Equal("[购买数量]请输入数字！", Alert(Click(b, "btnUpdateCart", (count, "x"))));
		Click(b, "btnUpdateCart", (count, "2"));
		Click(b, "btnAddProduct");
		b.Post("btnSearch", ("txtName", "餐具"));
		Assert.Equal("所选商品已加入订单！", Alert(Click(b, "btnAddToCart", ("CheckedIDS", "6"))));
		Click(b, "btnViewCart");
		Assert.Equal("2|6", string.Join("|", site.Sql($"SELECT ProductID FROM Web_OrderProduct WHERE OrderNumber = '{n}' ORDER BY ProductID")));
		Assert.Equal("6197.00", Q($"SELECT NewProductPrice FROM Web_Order WHERE Number = '{n}'"));	// 2 × 2999 + 199
		Click(b, "btnDel", ("CheckedIDS", Q($"SELECT ID FROM Web_OrderProduct WHERE OrderNumber = '{n}' AND ProductID = 2")));
		Assert.Equal("199.00", Q($"SELECT Price FROM Web_Order WHERE Number = '{n}'"));
		site.Sql($"UPDATE Web_Order SET Payment = '' WHERE Number = '{n}'");	// a payment plug-in since removed
		b.Get($"weblogin/Order_Order_Edit_Payment.aspx?OpenerName=Order_Order_View&OrderNumber={n}");
		Assert.Contains($"opener.location = 'Order_Order_View.aspx?id={n}'", Click(b, "btnSelect", ("CheckedIDS", "TenpayNew")));
		Assert.Equal("TenpayNew", Q($"SELECT Payment FROM Web_Order WHERE Number = '{n}'"));
		b.Get("weblogin/Order_Order_View.aspx?id=" + n);
		Assert.Contains("value=\"癸四二\"", b.Get("weblogin/" + Regex.Match(b.Html, "href=\"(Order_Order_Edit_RecvInfo[^\"]*)\"").Groups[1].Value));
		Assert.Contains("改四二路1号", b.Post("btnOK", ("txtName", "癸四二改"), ("txtAddress", "改四二路1号")));
		Assert.Equal("癸四二改|改四二路1号", Q($"SELECT ReceiveName + '|' + ReceiveAddress FROM Web_Order WHERE Number = '{n}'"));
		Assert.Contains("没有有效的订单可以操作", b.Get("weblogin/Order_Order_Edit_RecvInfo.aspx"));

		b.Get("weblogin/Order_Order_Manage.aspx");
		Click(b, "btnAdd");
		b.Post("btnNext", ("txtGuest", "散客j42"));
		b.Post("btnSearch");
		Click(b, "btnAddToCart", ("CheckedIDS", "5"));
		Click(b, "btnViewCart");
		Click(b, "btnNextPage");
		b.Post("btnNextPage", ("txtName", "戊四二"));
		b.Get("weblogin/Order_Order_Edit_Delivery.aspx");
		b.Post("btnNextPage", ("CheckedIDS", "Self"), ("DeliveryID", "1"));
		b.Post("btnNextPage", ("CheckedIDS", "TenpayNew"));
		b.Get("weblogin/Order_Order_Edit_Package.aspx");
		b.Post("btnNextPage");
		b.Get("weblogin/Order_Order_Edit_GreetingCard.aspx");
		b.Post("btnNextPage");
		b.Get("weblogin/Order_Order_Edit_Others.aspx");
		b.Post("btnNextPage", ("chkIsInvoice", "on"), ("txtInvoiceType", "普通"), ("txtInvoiceHead", "某公司"), ("txtInvoicePrice", "10"), ("txtAdminRemark", "改四二"));
		b.Get("weblogin/Order_Order_Edit_Finish.aspx");
		b.Post("btnNextPage");
		Assert.Equal("某公司|改四二", Q("SELECT InvoiceHead + '|' + AdminRemark FROM Web_Order WHERE ReceiveName = '戊四二' AND IsInvoice = 1"));
		Assert.Equal("10.00", Q("SELECT InvoicePrice FROM Web_Order WHERE ReceiveName = '戊四二'"));
	}

	/// <summary>Two unpaid phone orders of one member merged (once with the same order twice, once with a paid one): products, price, the merged one gone.</summary>
	[Fact]
	public void MergeOrders()
	{
		Member("j43user");
		string to = PhoneOrder("j43user", "己四三", (3, 1), (5, 2)), from = PhoneOrder("j43user", "庚四三", (5, 1), (6, 1)), paid = PhoneOrder("j43user", "辛四三", (1, 1));
		var b = site.Admin();
		Move(b, paid, "1");
		b.Get("weblogin/Order_Order_Merge.aspx");
		Assert.Contains("不是未付款订单", b.Post("btnMerge", ("txtToOrder", to), ("txtFromOrder", paid)));
		Assert.Equal("1", Q($"SELECT COUNT(*) FROM Web_OrderProduct WHERE OrderNumber = '{paid}'"));
		Assert.Contains("两个订单号不能相同！", b.Post("btnMerge", ("txtToOrder", to), ("txtFromOrder", to)));
		b.Post("btnSearch", ("txtSearchName", "j43user"));
		Assert.Contains("庚四三", b.Post(null, ("__EVENTTARGET", "ddlUserList"), ("ddlUserList", "j43user")));
		Assert.Contains("订单合并成功！", b.Post("btnMerge", ("txtToOrder", to), ("txtFromOrder", from)));
		Assert.Empty(site.Sql($"SELECT Number FROM Web_Order WHERE Number = '{from}'"));
		Assert.Equal(new[] { "1", "3", "1" }, site.Sql($"SELECT Count FROM Web_OrderProduct WHERE OrderNumber IN ('{to}', '{from}') ORDER BY ProductID"));
		Assert.Empty(site.Sql($"SELECT ID FROM Web_OrderProduct WHERE OrderNumber = '{from}'"));
		Assert.Equal("6595.00", Q($"SELECT Price FROM Web_Order WHERE Number = '{to}'"));	// 5499 + 3 × 299 + 199
	}

	/// <summary>A shipped order returned: its status, the refund note and its list (searched once for an order without one).</summary>
	[Fact]
	public void RefundOrder()
	{
		string n = PhoneOrder(null, "辛四四", (4, 1));
		var b = site.Admin();
		Move(b, n, "1", "2", "3");
		b.Post("btnRefundOrder");
		b.Post("btnRefundOrderSubmit", ("txtRefundUserName", "辛四四"), ("txtTransferBackOrderNumber", "YT44"), ("ddlReason", "质量问题"), ("txtRefundDescription", "破了"));
		Assert.Equal("-4", Q($"SELECT StatusID FROM Web_Order WHERE Number = '{n}'"));
		string refund = Q($"SELECT RefundNumber FROM Web_OrderRefund WHERE OrderNumber = '{n}'");
		Assert.Equal("-4", Q($"SELECT StatusID FROM Web_OrderInvoice WHERE OrderNumber = '{n}'"));
		Assert.Contains(refund, b.Get("weblogin/Order_RefundOrder.aspx"));
		Assert.Contains("没有退货单", b.Post("btnSearch", ("txtNumber", "0000")));
		Assert.Contains("YT44", b.Post("btnSearch", ("txtNumber", n)));
		Assert.Contains("质量问题[破了]", Click(b, "btnView", ("CheckedIDS", n + "|" + refund)));
	}

	/// <summary>A storefront order printed with the print template (edited first), its express slip with a sender and an express
	/// template (the receiver corrected there); senders and templates added on their pages (a sender once without a name), listed and
	/// deleted; printing without an order.</summary>
	[Fact]
	public void PrintOrder()
	{
		string n = StoreOrder("j45shop");
		var b = site.Admin();
		b.Get("weblogin/Order_Order_Printe_Template.aspx");
		string template = Regex.Match(b.Html, "<textarea[^>]*>\r?\n?(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value;
		b.Post("btnAdd", ("txtContent", System.Net.WebUtility.HtmlDecode(template).Replace("<h3>订单", "<h3>发货单")));
		string print = b.Get("weblogin/Order_Order_Print.aspx?id=" + n);
		foreach (var text in new[] { "发货单 " + n, "店j45shop", "长安街2号", "华星智能手机 X2", "2999.00" }) Assert.Contains(text, print);
		Assert.Contains("没有可操作的订单！", b.Get("weblogin/Order_Order_Print.aspx"));
		foreach (var dly in new[] { "A5北京仓", "A5上海仓", "" })
		{
			b.Get("weblogin/Order_Order_Dly_Operate.aspx");
			b.Post("btnSave", ("txtDlyName", dly), ("txtSendName", "发" + dly), ("txtZipCode", "100001"), ("txtAddress", dly + "路"), ("txtMobile", "13800000003"), ("txtPhone", "010-5555"), ("cbIsDefault", "on"));
		}
		Assert.Equal("请输入名称、发货人和地址！", Alert(b.Html));
		foreach (var name in new[] { "A5顺丰", "A5圆通" })
		{
			b.Get("weblogin/Order_Order_Printer_Operate.aspx");
			b.Post("btnSave", ("txtName", name), ("txtWidth", "800"), ("txtHeight", "500"), ("txtItemContent", "bg=a.jpg&data=%253Citems%253E%253C%252Fitems%253E"));
		}
		Assert.Contains("A5上海仓", b.Get("weblogin/Order_Order_Dly_Manage.aspx"));
		Click(b, "btnDel", ("CheckedIDS", Q("SELECT ID FROM Web_ExpressDly WHERE DlyName = 'A5上海仓'")));
		Assert.DoesNotContain("A5上海仓", b.Html);
		Assert.Contains("A5圆通", b.Get("weblogin/Order_Order_Printer_Manage.aspx"));
		Click(b, "btnDel", ("CheckedIDS", Q("SELECT id FROM Web_Express WHERE Name = 'A5圆通'")));
		Assert.DoesNotContain("A5圆通", b.Html);
		Assert.DoesNotContain("长安街2号", site.NewBrowser().Get("weblogin/Order_Order_Print_Express.aspx?id=" + n));	// not for a visitor without login
		b.Get("weblogin/Order_Order_Print_Express.aspx?id=" + n);
		b.Post("Button1", ("txtReceiveName", "店j45改"), ("txtReceivePostCode", "100088"));
		Assert.Equal("店j45改|100088", Q($"SELECT ReceiveName + '|' + ReceivePostCode FROM Web_Order WHERE Number = '{n}'"));
		string sender = Q("SELECT ID FROM Web_ExpressDly WHERE DlyName = 'A5北京仓'"), slip = Q("SELECT id FROM Web_Express WHERE Name = 'A5顺丰'");
		Assert.Contains($"tempid={slip}&sendId={sender}", System.Net.WebUtility.HtmlDecode(b.Html));
		string flash = Uri.UnescapeDataString(System.Net.WebUtility.HtmlDecode(b.Get($"weblogin/Order_Order_Print_Express.aspx?id={n}&tempid={slip}&sendId={sender}")));
		foreach (var text in new[] { $"<order_id>{n}</order_id>", "店j45改", "A5北京仓路", "xml=<items>" }) Assert.Contains(text, flash.Replace('+', ' '));
	}
}
