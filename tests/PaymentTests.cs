using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

/// <summary>Payment call-backs and the Tenpay demo: the test plays each gateway with signed requests.</summary>
[Collection("site")]
public class PaymentTests(Site site)
{
	const string TenpayKey = "0123456789abcdef";	// the seed's TenpayNew settings: seller,key,image

	string Q(string sql) => site.Sql(sql).FirstOrDefault();
	static string Md5(string s) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s)));

	/// <summary>A shopper's order on the storefront (one phone, Tenpay): the shopper's browser and the order number.</summary>
	(Browser, string) Order(string user)
	{
		_ = site.Installed;
		// other tests buy the same phone: enough stock for this order to take it twice (ordered, then sent out)
		site.Sql("UPDATE Web_TrueProduct SET Store = 1000 WHERE ProductID = 2");
		site.Sql("UPDATE Web_Product SET Storage = 1000 WHERE ID = 2");
		var b = site.NewBrowser();
		b.Get("register.aspx");
		b.Submit("regForm", ("txtUID", user), ("txtEmail", user + "@example.com"), ("txtPass01", "secret1"));
		b.Get("cart.aspx?act=buy&id=2&count=1");
		b.Get("cartstep.aspx?act=getCurrentAddr");
		b.Post(null, ("txtName", "李四"), ("rsex", "1"), ("area_nation", "1"), ("area_province", "-1"), ("area_city", "-1"), ("area_county", "-1"), ("txtAddress", "长安街2号"), ("txtMoblie", "13800000001"));
		b.Get("cartstep.aspx?act=getPayAndDly");
		b.Post(null, ("delivery", "Self"), ("paymethod", "TenpayNew"));
		string number = Regex.Match(b.PostTo("cartend.aspx", ("login", "yes")), @"orderid=(\d+)").Groups[1].Value;
		// other tests' shop-wide activities add their gifts to the order: stock for those too, so the order can be sent out
		site.Sql($"UPDATE Web_Product SET Storage = 1000 WHERE ID IN (SELECT ProductID FROM Web_OrderProduct WHERE OrderNumber = '{number}')");
		Assert.Equal("0", Q($"SELECT StatusID FROM Web_Order WHERE Number = '{number}'"));
		return (b, number);
	}

	string Status(string number) => Q($"SELECT StatusID FROM Web_Order WHERE Number = '{number}'");

	/// <summary>A Tenpay notice: non-empty values but sign, sorted, k=v&amp;...&amp;key=KEY, upper-case MD5.</summary>
	static string Tenpay(string page, string key, params (string k, string v)[] p)
	{
		string sign = Md5(string.Join("&", p.Where(x => x.v != "").OrderBy(x => x.k, StringComparer.Ordinal).Select(x => x.k + "=" + x.v)) + "&key=" + key);
		return page + "?" + string.Join("&", p.Append(("sign", sign)).Select(x => x.Item1 + "=" + WebUtility.UrlEncode(x.Item2)));
	}

	/// <summary>Tenpay: a wrong key is refused; the signed return marks the order paid and shows it; the server notice of
	/// the buyer's confirmation completes it (score to the member, stock out).</summary>
	[Fact]
	public void TenpayNoticesPayAStorefrontOrder()
	{
		var (b, n) = Order("payten1");
		Assert.Contains("name=\"mch_price\" value=\"299900\"", b.Get($"pay.aspx?id={n}&price=1&dllname=TenpayNew"));	// the order's amount, not the link's
		const string ret = "member/CallBack/ReturnPage_TenpayNew.aspx", server = "member/CallBack/ReturnPage_TenpayNewServer.aspx";
		Assert.Contains("认证签名失败", b.Get(Tenpay(ret, "wrongkey", ("retcode", "0"), ("status", "3"), ("mch_vno", n))));
		Assert.Equal("0", Status(n));
		Assert.Contains("订单状态：已付款", b.Get(Tenpay(ret, TenpayKey, ("retcode", "0"), ("status", "3"), ("mch_vno", n))));
		Assert.Equal("/orderdetail.aspx", b.Address.AbsolutePath);
		Assert.Equal("1|财富通(担保交易)支付成功！", Q($"SELECT STR(StatusID) + '|' + AdminRemark FROM Web_Order WHERE Number = '{n}'").Trim());
		Assert.StartsWith("success", site.NewBrowser().Get(Tenpay(server, TenpayKey, ("retcode", "0"), ("status", "5"), ("mch_vno", n))));
		Assert.Equal(new[] { "5", "1" }, site.Sql($"SELECT StatusID FROM Web_Order WHERE Number = '{n}' UNION ALL SELECT IsOut FROM Web_Order WHERE Number = '{n}'"));
		Assert.Equal(Q($"SELECT Score FROM Web_Order WHERE Number = '{n}'"), Q("SELECT Score FROM Web_User WHERE Name = 'payten1'"));
	}

	/// <summary>ChinaBank, 99Bill and IPS: with the key of the payment's settings (inserted as an installed plug-in has
	/// them) or the page's own, a bad signature leaves the order unpaid, a good one pays it and forwards to the order.</summary>
	[Fact]
	public void OtherGatewaysCheckTheirSignatures()
	{
		var (b, n) = Order("paycb1");
		site.Sql("INSERT INTO Web_Payment (DllName, Name, IsACT, QueryArray, OrderID) VALUES ('ChinaBank', N'网银在线', 1, '1001,cbkey,images/chinabank.gif', 2)");
		(string, string)[] cb(string md5) => [("v_oid", n), ("v_pstatus", "20"), ("v_amount", "2999.00"), ("v_moneytype", "CNY"), ("v_md5str", md5)];
		b.PostTo("/member/CallBack/ReturnPage_ChinaBank.aspx", cb(Md5(n + "202999.00CNYwrong")));
		Assert.Equal("0", Status(n));
		b.PostTo("/member/CallBack/ReturnPage_ChinaBank.aspx", cb(Md5(n + "202999.00CNYcbkey")));
		Assert.Equal("/orderdetail.aspx", b.Address.AbsolutePath);
		Assert.Equal("1", Status(n));

		(b, n) = Order("pay99b1");
		site.Sql("INSERT INTO Web_Payment (DllName, Name, IsACT, QueryArray, OrderID) VALUES ('Bill99', N'快钱', 1, '1001,b99key,images/bill99.gif', 3)");
		var names = "merchantAcctId version language signType payType bankId orderId orderTime orderAmount dealId bankDealId dealTime payAmount fee ext1 ext2 payResult errCode".Split(' ');
		var v = names.ToDictionary(x => x, x => "");
		foreach (var (k, x) in new[] { ("merchantAcctId", "1001"), ("version", "v2.0"), ("language", "1"), ("signType", "1"), ("payType", "00"), ("orderId", n), ("orderAmount", "299900"), ("dealId", "77"), ("payAmount", "299900"), ("payResult", "10") }) v[k] = x;
		string plain = string.Join("&", names.Where(x => v[x] != "").Select(x => x + "=" + v[x]));
		string bill(string key) => "member/CallBack/ReturnPage_Bill99.aspx?" + string.Join("&", names.Select(x => x + "=" + v[x])) + "&signMsg=" + Md5(plain + "&key=" + key);
		b.Get(bill("wrong"));
		Assert.Equal("0", Status(n));
		b.Get(bill("b99key"));
		Assert.Equal("1|快钱支付成功！", Q($"SELECT STR(StatusID) + '|' + AdminRemark FROM Web_Order WHERE Number = '{n}'").Trim());

		(b, n) = Order("payips1");
		string ips(string key) => $"member/CallBack/ReturnPage_Ips.aspx?billno={n}&amount=2999.00&date=20260101&succ=Y&ipsbillno=9001&currency_type=RMB&signature=" + Md5(n + "2999.0020260101Y9001RMB" + key).ToLower();
		Assert.Contains("支付失败", b.Get($"member/CallBack/ReturnPage_Ips.aspx?billno={n}&succ=N"));
		b.Get(ips("wrong"));
		Assert.Equal("0", Status(n));
		b.Get(ips("YOUR_IPS_MERCHANT_CERTIFICATE"));
		Assert.Equal("1", Status(n));
	}

	/// <summary>PayPal's card form (an amount under the stored order's is refused) and AsiaPay (its page does nothing).
	/// (Alipay EDM's page asks Alipay's own server before anything else: not run here, it would leave the machine.)</summary>
	[Fact]
	public void PayPalFormAndAsiaPay()
	{
		var (b, n) = Order("paypp1");
		b.Get($"member/CallBack/ReturnPage_PayPal.aspx?number={n}&price=10");
		Assert.Contains("支付不能小于订单总金额", b.Post("btnSubmit", ("amount", "10")));	// the order's total, not the address's price
		b.Get($"member/CallBack/ReturnPage_PayPal.aspx?number={n}&price=2999.00");
		Assert.Contains("支付不能小于订单总金额", b.Post("btnSubmit", ("amount", "10")));
		Assert.Equal("0", Status(n));
		Assert.Contains("订单状态：已付款", b.Post("btnSubmit", ("amount", "2999.00")));
		Assert.Equal("1|PayPal支付成功！", Q($"SELECT STR(StatusID) + '|' + AdminRemark FROM Web_Order WHERE Number = '{n}'").Trim());

		(b, n) = Order("payasia1");
		Assert.Equal("", b.Get($"member/CallBack/ReturnPage_AsiaPay.aspx?successcode=0&refNo={n}&amt=2999.00"));
		Assert.Equal("0", Status(n));
	}

	/// <summary>The demo's signed link to the gateway; its return answers the gateway and leads to show_url, which
	/// shows the paid result; a bad signature is refused by both.</summary>
	[Fact]
	public void TenpayDemoSignsAndChecks()
	{
		_ = site.Installed;
		var b = site.NewBrowser();
		string link = WebUtility.HtmlDecode(Regex.Match(b.Get("tenpay/index.aspx"), "href=\"([^\"]*)\"").Groups[1].Value);
		var q = link.Split('?')[1].Split('&').Select(x => x.Split('=')).ToDictionary(x => x[0], x => WebUtility.UrlDecode(x[1]));
		Assert.Equal(q["sign"], Md5(string.Join("&", q.Where(x => x.Key != "sign" && x.Value != "").OrderBy(x => x.Key, StringComparer.Ordinal).Select(x => x.Key + "=" + x.Value)) + "&key=YOUR_KEY"));
		Assert.Equal("1", q["mch_price"]);
		(string, string)[] p = [("retcode", "0"), ("status", "3"), ("mch_vno", q["mch_vno"]), ("show_url", b.Address.GetLeftPart(UriPartial.Authority) + "/tenpay/show_url.aspx")];
		string show = WebUtility.HtmlDecode(Regex.Match(b.Get(Tenpay("tenpay/return_url.aspx", "YOUR_KEY", p)), "url=([^\"]*)\"").Groups[1].Value);
		Assert.Contains("支付成功", b.Get(show));
		Assert.Contains("商家定单号:" + q["mch_vno"], b.Html);
		Assert.Contains("认证签名失败", b.Get(Tenpay("tenpay/return_url.aspx", "wrong", p)));
		Assert.Contains("认证签名失败", b.Get(Tenpay("tenpay/show_url.aspx", "wrong", p)));
	}
}
