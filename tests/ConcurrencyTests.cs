using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

/// <summary>Several users at once on the shop the start command runs (hosting): writes in transactions wait for each other, as on SQL Server.</summary>
[Collection("site")]
public class ConcurrencyTests(Site site)
{
	static string Alert(string html) => Regex.Match(html, @"alert\('([^']*)'").Groups[1].Value;
	static string Md5(string s) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(s)));

	void Order(string user, string number, int price) => site.Sql(
		"INSERT INTO Web_Order (Number, UserName, StatusID, IsCOD, Payment, Delivery, Price, NewProductPrice, ReceiveName, ReceiveAddress, ReceiveMobile, SendEmail) " +
		$"VALUES ('{number}', '{user}', 0, 0, 'TenpayNew', 'Self', {price}, {price}, '收货人', '人民路1号', '13800000000', 'cc@x.com'); " +
		"INSERT INTO Web_OrderProduct (OrderNumber, ProductID, TrueProductId, Name, Count, MemberPrice, OrderPrice, Score, UserName, IsChangeSale, IsFitting, PropertysID) " +
		$"SELECT '{number}', ID, ID, Name, 1, {price}, {price}, 5, '{user}', 0, 0, '' FROM Web_Product WHERE ID = 1");

	/// <summary>Two back-office users move an order each to paid while a member pays a third with the member card, all at once,
	/// a few times: each gets its real result (no 修改订单状态失败！, no card charged for an order left unpaid).</summary>
	[Fact]
	public void StatusChangesAndCardPaymentAtOnce()
	{
		var a = site.Admin();
		a.Get("weblogin/User_UserCard_Operate.aspx?id=UserCard");
		a.Post("btnAddSubmit", ("txtPrice", "500"), ("txtDispenseCount", "1"), ("txtNum01", "9601"), ("txtNum02", "0099"));
		var (card, password) = Regex.Matches(a.Get("weblogin/User_UserCard_Manage.aspx"), @"<td>(96010099\d+)</td><td>(\w+)</td>").Select(m => (m.Groups[1].Value, m.Groups[2].Value)).Min();
		site.Sql($"INSERT INTO Web_User (Name, Email, Password, GroupID, IsLock, Score, TrueName) VALUES ('cc96', 'cc96@x.com', '{Md5("pwcc96")}', 1, 0, 0, '张三'); UPDATE Web_UserCard SET UserName = 'cc96' WHERE Number = '{card}'");
		var m = site.NewBrowser();
		m.Get("login.aspx");
		m.Post(null, ("act", "login"), ("logintype", "0"), ("username", "cc96"), ("password", "pwcc96"));
		var admins = new[] { site.Admin(), site.Admin() };
		for (int round = 0; round < 4; round++)
		{
			var numbers = Enumerable.Range(0, 3).Select(i => $"CC96{round}{i}").ToArray();
			Order("cc96", numbers[0], 10);
			Order("", numbers[1], 20);
			Order("", numbers[2], 30);
			m.Get("member/User_UserCard_Payment.aspx?number=" + numbers[0]);
			for (int i = 0; i < 2; i++) admins[i].Get("weblogin/Order_Order_View.aspx?id=" + numbers[i + 1]);
			var answers = new string[3];
			Parallel.Invoke(
				() => answers[0] = Alert(m.Post("btnSubmit", ("txtPassword", password))),
				() => answers[1] = Alert(admins[0].Post("btnChangeOrderState", ("cblOrderState", "1"))),
				() => answers[2] = Alert(admins[1].Post("btnChangeOrderState", ("cblOrderState", "1"))));
			Assert.Equal(new[] { "支付成功", "操作成功！", "操作成功！" }, answers);
			Assert.Equal(new[] { "1", "1", "1" }, numbers.Select(n => site.Sql($"SELECT StatusID FROM Web_Order WHERE Number = '{n}'")[0]));
		}
		Assert.Equal("460.00", site.Sql($"SELECT CardPrise FROM Web_UserCard WHERE Number = '{card}'")[0]);
	}
}
