/*
 * Checks a shopper's account and checkout flows end to end on the shared installed site. A Browser
 * posts the storefront's forms, following redirects and keeping cookies, and each step is checked
 * both in the returned page and in the database through Site.Sql. Each test registers members
 * under names of its own because the tests in the "site" collection share one database. The
 * captcha steps use StorefrontTests.SafeCode, which switches the named captchas on only while its
 * action runs, and StorefrontTests.Captcha, which reads the code the browser must send.
 */
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

[Collection("site")]
public class StorefrontAccountTests(Site site)
{
	/// <summary>Register (once with an empty name), log out, a wrong then the right password, recover the password.</summary>
	[Fact]
	public void ShopperRegistersLogsInAndRecoversPassword()
	{
		_ = site.Installed;
		var b = site.NewBrowser();
		b.Get("register.aspx");
		// An empty user name is refused before any account is created, so the same email can
		// register on the next post.
		Assert.Contains("用户名小于2个字符", b.Submit("regForm", ("txtUID", ""), ("txtEmail", "j105@example.com"), ("txtPass01", "secret1")));
		// The question and answer stored here are what password recovery checks further down.
		// Registration also leaves the browser signed in, as the member page read next shows.
		Assert.Contains("注册成功", b.Submit("regForm", ("txtUID", "j105user"), ("txtEmail", "j105@example.com"), ("txtPass01", "secret1"), ("txtQuestion", "小学"), ("txtAnswer", "一小")));
		Assert.Contains("用户名：j105user", b.Get("user.aspx"));
		b.Get("logout.aspx");
		// After logout the member page no longer names the user.
		Assert.DoesNotContain("j105user", b.Get("user.aspx"));
		b.Get("login.aspx");
		Assert.Contains("用户名或者密码错误", b.Submit("loginForm", ("username", "j105user"), ("password", "wrong1")));
		// A successful login answers with text pointing at index.aspx instead of an error message.
		Assert.Contains("index.aspx", b.Submit("loginForm", ("username", "j105user"), ("password", "secret1")));
		Assert.Contains("用户名：j105user", b.Get("user.aspx"));
		// The stored password is read before recovery, so a change can be detected without knowing
		// how it is stored.
		string hash = site.Sql("SELECT Password FROM Web_User WHERE Name = 'j105user'")[0];
		b.Get("pswback.aspx");
		Assert.Contains("问题或答案错误", b.Submit("pswForm", ("username", "j105user"), ("question", "小学"), ("answer", "二小")));
		Assert.Contains("新密码已经发到您的注册邮箱内", b.Submit("pswForm", ("username", "j105user"), ("question", "小学"), ("answer", "一小")));
		// Recovery with the right answer writes a new password, so the old stored value must no
		// longer match.
		Assert.NotEqual(hash, site.Sql("SELECT Password FROM Web_User WHERE Name = 'j105user'")[0]);
		var c = site.NewBrowser();
		// Both the registration and the login captcha are on only inside this action. They are
		// switched off again afterwards, even if an assertion fails.
		StorefrontTests.SafeCode(site, () =>
		{
			c.Get("register.aspx");
			// No verify field is posted, so the captcha check refuses the registration.
			Assert.Contains("验证码不正确", c.Submit("regForm", ("txtUID", "j105code"), ("txtEmail", "j105c@example.com"), ("txtPass01", "secret1")));
			c.Get("register.aspx");
			// Captcha fetches a fresh image and gives browser c its cookie, so the code read from
			// that image is the one the server expects from c.
			Assert.Contains("注册成功", c.Submit("regForm", ("txtUID", "j105code"), ("txtEmail", "j105c@example.com"), ("txtPass01", "secret1"), ("verify", StorefrontTests.Captcha(site, c))));
			c.Get("logout.aspx");
			c.Get("login.aspx");
			Assert.Contains("验证码不正确", c.Submit("loginForm", ("username", "j105code"), ("password", "secret1")));
			c.Get("login.aspx");
			Assert.Contains("index.aspx", c.Submit("loginForm", ("username", "j105code"), ("password", "secret1"), ("verify", StorefrontTests.Captcha(site, c))));
		}, "Reg", "Login");
	}

	/// <summary>Two products, a quantity change, address (asked for before delivery), self pickup and Tenpay; the order,
	/// its score and the stock it takes; the signed payment form; order detail.</summary>
	[Fact]
	public void ShopperChecksOutWithSelfPickupAndTenpay()
	{
		_ = site.Installed;
		var b = site.NewBrowser();
		b.Get("register.aspx");
		b.Submit("regForm", ("txtUID", "j104user"), ("txtEmail", "j104@example.com"), ("txtPass01", "secret1"));
		// Returns four values in this order: the shop stock of products 2 and 5, then the goods
		// stock of their Web_TrueProduct rows. The indexes into before further down depend on this
		// order.
		Func<List<string>> stock = () => site.Sql("SELECT Storage FROM Web_Product WHERE ID IN (2, 5) ORDER BY ID").Concat(site.Sql("SELECT Store FROM Web_TrueProduct WHERE ProductID IN (2, 5) ORDER BY ProductID")).ToList();
		var before = stock();
		b.Get("cart.aspx?act=buy&id=2&count=1");
		b.Get("cart.aspx?act=buy&id=5&count=1");
		// The cart row's id is needed because quantity changes address a cart line, not a product.
		string cartId = site.Sql("SELECT id FROM Web_Cart WHERE username = 'j104user' AND productid = 5")[0];
		// A quantity far above the stock is refused, and the line is then set to 3.
		Assert.Contains("库存不足", b.Get($"cart.aspx?act=modify&cartid={cartId}&count=100000"));
		b.Get($"cart.aspx?act=modify&cartid={cartId}&count=3");
		Assert.Contains("￥3896.00", b.Get("cart1.aspx"));	// 2999 + 3 × 299
		// Delivery and payment are refused while no receiver is saved, so the address form must be
		// posted first.
		Assert.Contains("请先维护收货人信息", b.Get("cartstep.aspx?act=getPayAndDly"));
		b.Get("cartstep.aspx?act=getCurrentAddr");
		b.Post(null, ("txtName", "张三"), ("rsex", "1"), ("area_nation", "1"), ("area_province", "-1"), ("area_city", "-1"), ("area_county", "-1"), ("txtAddress", "长安街1号"), ("txtMoblie", "13800000000"));
		Assert.Equal("False", b.Get("cartstep.aspx?act=submitCheck"));
		b.Get("cartstep.aspx?act=getPayAndDly");
		Assert.Contains("财付通在线支付", b.Post(null, ("delivery", "Self"), ("paymethod", "TenpayNew")));
		// cartend.aspx answers with the payment page's address, which carries the new order
		// number.
		string url = b.PostTo("cartend.aspx", ("login", "yes"), ("orderRemark", "J104"));
		string number = Regex.Match(url, @"orderid=(\d+)").Groups[1].Value;
		Assert.Equal(new[] { "Self|TenpayNew|张三|J104" }, site.Sql($"SELECT Delivery + '|' + Payment + '|' + ReceiveName + '|' + Remark FROM Web_Order WHERE Number = '{number}'"));
		Assert.Equal(new[] { "3896.00", "386" }, site.Sql($"SELECT Price FROM Web_Order WHERE Number = '{number}'").Concat(site.Sql($"SELECT Score FROM Web_Order WHERE Number = '{number}'")));	// 积分 299 + 3 × 29
		Assert.Equal(new[] { int.Parse(before[0]) - 1 + "", int.Parse(before[1]) - 3 + "", before[2], before[3] }, stock());	// the shop's stock now, the goods' stock when shipped (see AdminOrderTests.ViewAndMoveThroughStatuses)
		Assert.Empty(site.Sql("SELECT id FROM Web_Cart WHERE username = 'j104user'"));

		// the Tenpay form: amount in fen, signed with the key of the payment's settings
		var fields = Regex.Matches(Regex.Match(b.Get(url.TrimStart('/')), "target='_blank'.*?</form>", RegexOptions.Singleline).Value, "<input type=\"hidden\" name=\"([^\"]*)\" value=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
		// The amount is in fen: 3896.00 × 100 = 389600.
		Assert.Equal("389600", fields["mch_price"]);
		// The expected signature is rebuilt from the form itself. It takes the fields other than
		// sign that have non-empty values, sorts them by ordinal key, joins them as key=value with
		// &, and appends the payment's key. The result is hashed with MD5 and compared as
		// uppercase hex.
		string signed = string.Join("&", fields.Where(f => f.Key != "sign" && f.Value != "").OrderBy(f => f.Key, StringComparer.Ordinal).Select(f => f.Key + "=" + f.Value)) + "&key=0123456789abcdef";
		Assert.Equal(Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(signed))), fields["sign"]);

		string detail = b.Get("orderdetail.aspx?id=" + number);
		foreach (var text in new[] { number, "华星智能手机 X2", "休闲运动鞋", "上门自提", "财付通在线支付", "￥3896.00", "长安街1号" })
			Assert.Contains(text, detail);
		// a visitor, then another shopper, asking for this order number does not see its receiver
		var other = site.NewBrowser();
		// A browser with no session asks for the order.
		Assert.DoesNotContain("长安街1号", other.Get("orderdetail.aspx?id=" + number));
		other.Get("register.aspx");
		other.Submit("regForm", ("txtUID", "j104other"), ("txtEmail", "j104o@example.com"), ("txtPass01", "secret1"));
		Assert.DoesNotContain("长安街1号", other.Get("orderdetail.aspx?id=" + number));

		// the three-step checkout prices the order from the shop's records, not from amounts in the form (a balance of 100 the shopper asks for)
		b.Get("cart.aspx?act=buy&id=2&count=1");
		b.Get("cartstep1.aspx");
		// usedmoney asks for 100 of balance to be applied. The saved price checked below shows it
		// was not deducted.
		b.Submit("step1Form", ("receiver", "张三"), ("addr", "长安街1号"), ("area", "1"), ("delivery", "Self"), ("paymethod", "TenpayNew"), ("usedmoney", "100"));
		b.Submit("step2Form");
		b.Submit("step3Form");
		// The last step redirects to a page whose query holds the order number as id. Address is
		// the final URL after redirects.
		number = Regex.Match(b.Address.Query, @"[?&]id=(\d+)").Groups[1].Value;
		// Only product 2 is in the cart, because the first order emptied it, so the price is its
		// 2999.00 with nothing taken off.
		Assert.Equal(new[] { "2999.00" }, site.Sql($"SELECT Price FROM Web_Order WHERE Number = '{number}'"));
	}
}
