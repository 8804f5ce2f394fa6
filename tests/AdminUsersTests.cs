/*
 * Drives the shop's back office through a scripted Browser and checks each outcome twice: in the
 * HTML the server returns and in rows read back with site.Sql. Click raises a WebForms server
 * event by posting __EVENTTARGET. Box finds the posted name of a CheckBoxList item from its
 * visible label. NewAdmin writes an administrator straight into the tables so a test can sign in
 * as him. The tests tell their rows apart by numbered names such as 部门71, a72 or m75a, and most
 * later steps look rows up by those names.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

/// <summary>Back office: administrators, roles, page registry, admin log, members and member cards.</summary>
[Collection("site")]
public class AdminUsersTests(Site site)
{
	/// <summary>
	/// The page's event is named by target, and values add or override form fields. For example,
	/// Click(b, "ddlDept", ("ddlDept", dept)) selects the department and fires that list's change
	/// event in the same request.
	/// </summary>
	static string Click(Browser b, string target, params (string, string)[] values) => b.Post(null, [("__EVENTTARGET", target), .. values]);
	// the posted name of a CheckBoxList item shown with this text
	static string Box(Browser b, string text) => Regex.Match(b.Html, $"name=\"([^\"]+)\"[^>]*/><label[^>]*>{Regex.Escape(text)}</label>").Groups[1].Value;
	/// <summary>
	/// Single throws unless the query returns exactly one row, so every use also asserts
	/// uniqueness. For example, it proves only one department is named 部门71.
	/// </summary>
	string One(string sql) => Sql(sql).Single();
	/// <summary>
	/// site.Installed is read before every query; its value is discarded.
	/// </summary>
	List<string> Sql(string sql) { _ = site.Installed; return site.Sql(sql); }
	/// <summary>
	/// Returns the new administrator's ID as text, for splicing into later SQL and form values.
	/// </summary>
	string NewAdmin(string name, string role)
	{
		// The administrator is unlocked and in department 1. His password is stored as the
		// uppercase hex MD5 of "pw" + name, which is the password site.Admin(name, "pw" + name)
		// signs in with.
		Sql($"INSERT INTO Web_Admin (Name, TrueName, Pass, DeptID, IsLock, IsDel) VALUES ('{name}', '{name}', '{Md5("pw" + name)}', 1, 0, 0)");
		// INSERT…SELECT links the role without reading the new identity value first. role is
		// spliced in unquoted, so callers pass a numeric role ID such as "1".
		Sql($"INSERT INTO Web_AdminRole (AdminID, RoleID) SELECT ID, {role} FROM Web_Admin WHERE Name = '{name}'");
		return One($"SELECT ID FROM Web_Admin WHERE Name = '{name}'");
	}

	/// <summary>Departments, a new administrator, his roles and department; he signs in.</summary>
	[Fact]
	public void Administrators()
	{
		var b = site.Admin();
		b.Get("weblogin/Tool_Department_Manage.aspx");
		Click(b, "btnAdd");
		b.Post("btnAddSubmit", ("txtName", "部门71"), ("txtShortNameAdd", "D71"));
		Click(b, "btnAdd");
		// The second add changes only the short name and is still refused on the full name. So a
		// repeated full name is enough for the refusal.
		Assert.Contains("部门全称:部门71 已存在", b.Post("btnAddSubmit", ("txtName", "部门71"), ("txtShortNameAdd", "D71b")));
		var dept = One("SELECT ID FROM Web_Department WHERE Name = '部门71'");
		b.Get("weblogin/Tool_Admin_Manage.aspx");
		Click(b, "btnAdd");
		b.Post("btnAddSubmit", ("txtName", "a71"), ("txtPass01", "pwa71 "), ("txtPass02", "pwa71 "), ("txtNo", "7101"), ("txtEmail", "a71@x.com"),
			("txtTrueName", "甲71"), ("ddlSex", "1"), ("ddlDeptAdd", dept), ("txtAge", "30"));	// a password typed with a trailing space: the login trims it
		Click(b, "btnAdd");
		// A different name and email do not help: the repeated job number 7101 alone is refused.
		Assert.Contains("工号:7101 已存在", b.Post("btnAddSubmit", ("txtName", "b71"), ("txtNo", "7101"), ("txtEmail", "b71@x.com"), ("ddlSex", "1"), ("ddlDeptAdd", dept)));
		// Filtering on DeptID as well confirms the administrator was saved into 部门71.
		var id = One($"SELECT ID FROM Web_Admin WHERE Name = 'a71' AND DeptID = {dept}");
		b.Get("weblogin/Tool_AdminRole_Manage.aspx");
		Click(b, "ddlDept", ("ddlDept", dept));
		// The department and the administrator are chosen in separate postbacks. Box then reads
		// the role check boxes from the page the last postback returned.
		Click(b, "ddlTrueName", ("ddlTrueName", id));
		b.Post("btnAddSubmit", (Box(b, "超级管理员"), "on"));
		// One() also asserts he now holds exactly one role row, the one labelled 超级管理员.
		Assert.Equal("1", One($"SELECT RoleID FROM Web_AdminRole WHERE AdminID = {id}"));
		b.Get("weblogin/Tool_DeptAdmin_Manage.aspx");
		// Moves him from 部门71 to department 1. The move is checked through his DeptID.
		Click(b, "ddlOldDept", ("ddlOldDept", dept));
		b.Post("btnAddSubmit", (Box(b, "甲71"), "on"), ("ddlNewDept", "1"));
		Assert.Equal("1", One($"SELECT DeptID FROM Web_Admin WHERE ID = {id}"));
		// The password is posted without the trailing space it was typed with at creation, and the
		// sign-in lands on the back-office index.
		var a71 = site.Admin("a71", "pwa71");
		Assert.EndsWith("/weblogin/index.aspx", a71.Address.AbsolutePath);
		a71.Get("weblogin/Tool_Admin_Manage.aspx");
		// Signed in as a71 himself, deleting his own ID is refused. The next line confirms the row
		// is still there.
		Assert.Contains("不能删除当前登录的管理员", Click(a71, "btnDel", ("CheckedIDS", id)));
		Assert.Equal(id, One("SELECT ID FROM Web_Admin WHERE Name = 'a71'"));
		b.Get("weblogin/Tool_DeptAdmin_Manage.aspx");
		// Moves him back into 部门71, so that deleting the department below has him as a member.
		Click(b, "ddlOldDept", ("ddlOldDept", "1"));
		b.Post("btnAddSubmit", (Box(b, "甲71"), "on"), ("ddlNewDept", dept));
		b.Get("weblogin/Tool_Department_Manage.aspx");
		Click(b, "btnDel", ("CheckedIDS", dept));
		Assert.Equal("0", One($"SELECT DeptID FROM Web_Admin WHERE ID = {id}"));	// deleting a department takes its administrators out of it
	}

	/// <summary>A role with two modules and a hidden control; its administrator is refused a page the role lacks.</summary>
	[Fact]
	public void RolesAndPermissions()
	{
		var b = site.Admin();
		b.Get("weblogin/Tool_Role_Manage.aspx");
		Click(b, "btnAdd");
		// An empty name is refused even though a short name is given.
		Assert.Contains("必须填写", b.Post("btnAddSubmit", ("txtNameAdd", ""), ("txtShortAdd", "R72")));
		b.Post("btnAddSubmit", ("txtNameAdd", "角色72"), ("txtShortAdd", "R72"));
		var role = One("SELECT ID FROM Web_Role WHERE Name = '角色72'");
		b.Get("weblogin/Tool_PagePower_Manage.aspx");
		Click(b, "ddlRoleAdd", ("ddlRoleAdd", role));
		// Both modules are granted in one post by checking their boxes. The count below is two
		// PagePower rows for the role.
		b.Post("btnAddSubmit", (Box(b, "会员管理"), "on"), (Box(b, "留言管理"), "on"));
		Assert.Equal("2", One($"SELECT COUNT(*) FROM Web_PagePower WHERE RoleID = {role}"));
		// Registers a btnSetPass LinkButton on page 70 directly in SQL, so the control-permission
		// grid for that page has a row for it.
		Sql("INSERT INTO Web_PageControl (Name, PageID, ControlID, Type, IsDel) VALUES ('审核72', 70, 'btnSetPass', 'LinkButton', 0)");
		b.Get("weblogin/Tool_PageControlPower_Manage.aspx");
		Click(b, "ddlRole", ("ddlRole", role));
		Click(b, "ddlPage", ("ddlPage", "70"));
		// The grid row is found by its name and control ID cells. The IsEnable check box's id
		// carries the row's client prefix. Swapping _ for $ turns that client id into the
		// posted-name form that WebForms uses for UniqueIDs.
		var row = Regex.Match(b.Html, @"<td>审核72</td><td>btnSetPass</td><td><input id=""(\w+)_IsEnable""").Groups[1].Value.Replace('_', '$');
		// Posting IsVisible empty overrides the check box the form would otherwise send. The saved
		// row then reads IsVisible 0.
		b.Post("btnAddSubmit", (row + "$IsVisible", ""));
		Assert.Equal("0", One($"SELECT IsVisible FROM Web_PageControlPower WHERE RoleID = {role}"));
		NewAdmin("a72", role);
		var a = site.Admin("a72", "pwa72");
		// With the role's guestbook module, the page opens without a window.top redirect, and the
		// hidden btnSetPass is absent from its HTML.
		Assert.DoesNotContain("window.top.location", a.Get("weblogin/User_GBook_Manage.aspx"));
		Assert.DoesNotContain("btnSetPass", a.Html);
		// A page outside the role's modules answers with the top-window redirect instead of its
		// contents.
		Assert.Contains("window.top.location", a.Get("weblogin/Tool_Admin_Manage.aspx"));
		Assert.DoesNotContain("admin@example.com", a.Html);
	}

	/// <summary>A page joins the registry under a module, a control is registered on a page, a page gets its help text.</summary>
	[Fact]
	public void PageRegistry()
	{
		var b = site.Admin();
		b.Get("weblogin/Tool_Page_Manage.aspx");
		Click(b, "btnAdd");
		// Choosing module 3 is its own postback before the add is submitted.
		Click(b, "ddlFirstIDAdd", ("ddlFirstIDAdd", "3"));
		// An empty order number is refused with the required-field message.
		Assert.Contains("必须填写", b.Post("btnAddSubmit", ("txtNameAdd", "页面73"), ("txtFilePathAdd", "User_P73.aspx"), ("txtOrderIDAdd", "")));
		b.Post("btnAddSubmit", ("ddlSecondIDAdd", "0"), ("txtNameAdd", "页面73"), ("txtFilePathAdd", "User_P73.aspx"), ("txtOrderIDAdd", "973"));
		Assert.Equal("3", One("SELECT FirstID FROM Web_Page WHERE FilePath = 'User_P73.aspx'"));
		// Exactly one page in module 3 has ThirdID 0 and the new page's SecondID. So posting
		// ddlSecondIDAdd 0 gave the page a second-level number that no other such page uses.
		Assert.Equal("1", One("SELECT COUNT(*) FROM Web_Page WHERE FirstID = 3 AND ThirdID = 0 AND SecondID = (SELECT SecondID FROM Web_Page WHERE FilePath = 'User_P73.aspx')"));
		b.Get("weblogin/Tool_PageControl_Manage.aspx");
		Click(b, "btnAdd");
		// Choosing page 70 in the control form shows that page's file path.
		Assert.Contains("User_GBook_Manage.aspx", Click(b, "ddlPageNameAdd", ("ddlPageNameAdd", "70")));
		// Without ddlTypeAdd, the add is refused with the prompt to choose a control type.
		Assert.Contains("请选择控件类型", b.Post("btnAddSubmit", ("txtNameAdd", "控件73"), ("txtControlIDAdd", "btnSetUnPass")));
		b.Post("btnAddSubmit", ("ddlTypeAdd", "LinkButton"), ("txtNameAdd", "控件73"), ("txtControlIDAdd", "btnSetUnPass"));
		Assert.Equal("70", One("SELECT PageID FROM Web_PageControl WHERE Name = '控件73'"));
		b.Get("weblogin/Tool_PageHelp_Manage.aspx");
		// Edits the help of page 72, then reopens it to check that the saved text is shown.
		Click(b, "btnEdit", ("CheckedIDS", "72"));
		b.Post("btnEditSubmit", ("txtHelpAdd", "先选字段，再点显示。"));
		Assert.Contains("先选字段，再点显示。", Click(b, "btnEdit", ("CheckedIDS", "72")));
	}

	/// <summary>The log in words from LogKey.config, newest first; an administrator's entries found and deleted.</summary>
	[Fact]
	public void AdminLog()
	{
		// He gets role 1 and then signs in, so the log should hold his login entry and a
		// department he adds.
		NewAdmin("log74", "1");
		var b = site.Admin("log74", "pwlog74");
		b.Get("weblogin/Tool_Department_Manage.aspx");
		Click(b, "btnAdd");
		b.Post("btnAddSubmit", ("txtName", "部门74"), ("txtShortNameAdd", "D74"));
		b.Get("weblogin/Tool_AdminLog_Manage.aspx");
		// The start date is posted empty, replacing whatever the search form holds there.
		var found = b.Post("btnSearch", ("txtAdminName", "log74"), ("txtStartDate", ""));
		Assert.Contains("管理员登录", found);
		Assert.Contains("添加部门:", found);	// entries written by the admin pages name him too
		Assert.DoesNotContain("添加部门:", b.Post("btnSearch", ("txtAdminName", "log'74"), ("txtStartDate", "")));	// a quote is searched for, not run
		// Gives log74 a true name containing a quote. Searching for log'74 then finds his entries,
		// so the administrator search also matches TrueName.
		Sql("UPDATE Web_Admin SET TrueName = 'log''74' WHERE Name = 'log74'");
		Assert.Contains("添加部门:", b.Post("btnSearch", ("txtAdminName", "log'74"), ("txtStartDate", "")));	// and found
		// All his entry IDs are joined into one comma list, and CheckedIDS takes that list for a
		// multi-row delete.
		var ids = string.Join(",", Sql("SELECT l.id FROM Web_AdminLog l JOIN Web_Admin a ON a.ID = l.AdminID WHERE a.Name = 'log74'"));
		Click(b, "btnDel", ("CheckedIDS", ids));
		Assert.Equal("0", One("SELECT COUNT(*) FROM Web_AdminLog l JOIN Web_Admin a ON a.ID = l.AdminID WHERE a.Name = 'log74'"));
	}

	/// <summary>Members added and edited, score, frozen score and money (more than the member has refused), addresses; the new member signs in on the storefront.</summary>
	[Fact]
	public void Members()
	{
		var b = site.Admin();
		foreach (var n in new[] { "m75a", "m75b" })
		{
			// Each add starts from a fresh form, and the form must list the regions.
			Assert.Contains(">广东省</option>", b.Get("weblogin/User_User_Operate.aspx"));	// the region lists
			// The region fields are posted as the region lists would leave them: first level 3,
			// second level 7, and 7 in the hidden area field.
			Assert.Contains("操作成功", b.Post("btnAddSubmit", ("txtName", n), ("txtEMail", n + "@x.com"), ("txtPass1", "pw" + n), ("txtPass2", "pw" + n),
				("txtArea_Sel_0", "3"), ("txtArea_Sel_1", "7"), ("txtArea_hid03", "7")));
		}
		b.Get("weblogin/User_User_Operate.aspx");
		Assert.Contains("两次输入的密码不一致", b.Post("btnAddSubmit", ("txtName", "m75c"), ("txtEMail", "m75c@x.com"), ("txtPass1", "a"), ("txtPass2", "b")));
		// A member added here is in group 1, with the area posted in txtArea_hid03.
		var id = One("SELECT ID FROM Web_User WHERE Name = 'm75a' AND GroupID = 1 AND AreaID = 7");
		b.Get("weblogin/User_User_Operate.aspx?id=" + id);
		// Posts only the true name over the loaded edit form. The other fields keep their loaded
		// values.
		b.Post("btnAddSubmit", ("txtTrueName", "王五"));
		Assert.Equal("王五", One($"SELECT TrueName FROM Web_User WHERE ID = {id}"));
		b.Get("weblogin/User_User_Operate.aspx?id=" + One("SELECT ID FROM Web_User WHERE Name = 'm75b'"));
		// Locks m75b. His storefront sign-in at the end is refused.
		b.Post("btnAddSubmit", ("ddlIsLock", "1"));
		b.Get("weblogin/User_UserScore_Operate.aspx?id=" + id);
		// Adds 50 score with ddlIsOut 0.
		b.Post("btnAddSubmit", ("ddlIsOut", "0"), ("txtScore", "50"));
		b.Get("weblogin/User_Freeze_Operate.aspx?id=" + id);
		b.Post("btnFrozenScore", ("ddlFrozenScore", "1"), ("txtFrozenScore", "20"));
		b.Post("btnFrozenScore", ("ddlFrozenScore", "1"), ("txtFrozenScore", "999"));	// more than the member has: refused
		// UNION ALL lists Score then FrozenScore. Score stays 50 after 20 is frozen, and the 999
		// request changed nothing.
		Assert.Equal("50|20", string.Join("|", Sql($"SELECT Score FROM Web_User WHERE ID = {id} UNION ALL SELECT FrozenScore FROM Web_User WHERE ID = {id}")));
		// Gives m75a a member card worth 100. Freezing 500 is refused, and the later 30 is the
		// only deposit frozen.
		Sql("INSERT INTO Web_UserCard (UserName, Number, CardPrise) VALUES ('m75a', 'UC75', 100)");
		b.Get("weblogin/User_Freeze_Operate.aspx?id=" + id);
		b.Post("btnFrozenDeposit", ("ddlFrozenDeposit", "1"), ("txtFrozenDeposit", "500"));
		b.Post("btnFrozenDeposit", ("ddlFrozenDeposit", "1"), ("txtFrozenDeposit", "30"));
		Assert.Equal("30", One($"SELECT CAST(FrozenDeposit AS int) FROM Web_User WHERE ID = {id}"));
		Assert.Contains("m75a", b.Get("weblogin/User_UserAddress_List.aspx?id=m75a"));
		Assert.Contains("m75b", b.Get("weblogin/User_User_Manage.aspx"));
		var m = site.NewBrowser();
		m.Get("index.aspx");
		// The storefront login answers with something that contains index.aspx. After that, the
		// index page shows the member's name.
		Assert.Contains("index.aspx", m.Post(null, ("act", "login"), ("logintype", "0"), ("username", "m75a"), ("password", "pwm75a")));
		Assert.Contains("m75a", m.Get("index.aspx"));
		var locked = site.NewBrowser();
		locked.Get("index.aspx");
		// The locked member gets the locked-account message, and the index page never shows his
		// name.
		Assert.Contains("该帐户已经被锁定", locked.Post(null, ("act", "login"), ("logintype", "0"), ("username", "m75b"), ("password", "pwm75b")));
		Assert.DoesNotContain("m75b", locked.Get("index.aspx"));
	}

	/// <summary>A consumption group and a special group; a custom registration field added and hidden.</summary>
	[Fact]
	public void GroupsAndRegistrationFields()
	{
		var b = site.Admin();
		b.Get("weblogin/User_UserGroup_Operate.aspx");
		// An empty name is refused even with a minimum amount posted.
		Assert.Contains("必须输入名称", b.Post("btnAddSubmit", ("txtName", ""), ("txtMinMoney", "7600")));
		b.Get("weblogin/User_UserGroup_Operate.aspx");
		b.Post("btnAddSubmit", ("txtName", "组76a"), ("txtMinMoney", "7600"), ("txtDiscount", "90"));
		b.Get("weblogin/User_UserGroup_Operate.aspx");
		// Switching the group type to RadioButton2 is a postback of its own, before the special
		// group is saved.
		Click(b, "RadioButton2", ("GroupType", "RadioButton2"));
		b.Post("btnAddSubmit", ("txtName", "组76b"), ("txtDiscount", "80"));
		// Ordered by name, 组76a comes before 组76b. The consumption group keeps 7600 from
		// txtMinMoney, and the special group stores MinScore -1.
		Assert.Equal("7600|-1", string.Join("|", Sql("SELECT MinScore FROM Web_UserGroup WHERE Name LIKE '组76%' ORDER BY Name")));
		b.Get("weblogin/User_UserGroup_Operate.aspx");
		Assert.Contains("会员等级名称已存在", b.Post("btnAddSubmit", ("txtName", "组76a"), ("txtMinMoney", "7700"), ("txtDiscount", "90")));
		// After the refusal, only one group has that name.
		Assert.Equal("1", One("SELECT COUNT(*) FROM Web_UserGroup WHERE Name = '组76a'"));
		b.Get("weblogin/User_UserGroup_Operate.aspx");	// a name with an apostrophe is added, then refused as taken
		b.Post("btnAddSubmit", ("txtName", "O'Neil76"), ("txtMinMoney", "7800"), ("txtDiscount", "90"));
		b.Get("weblogin/User_UserGroup_Operate.aspx");
		Assert.Contains("会员等级名称已存在", b.Post("btnAddSubmit", ("txtName", "O'Neil76"), ("txtMinMoney", "7900"), ("txtDiscount", "90")));
		Assert.Equal("1", One("SELECT COUNT(*) FROM Web_UserGroup WHERE Name = 'O''Neil76'"));
		Assert.Contains("组76b", b.Get("weblogin/User_UserGroup_Manage.aspx"));
		b.Get("weblogin/User_RegFields_Operate.aspx");
		Assert.Contains("请输入字段名称", b.Post("btnAddSubmit", ("txtFieldName", "")));
		// Input type 4 with its choices separated by |. After saving, the page shows the new
		// field.
		b.Post("btnAddSubmit", ("txtFieldName", "职业76"), ("ddlInputType", "4"), ("txtInputValue", "学生|教师"));
		// A new field is shown by default (IsShow 1). btnShow then hides it.
		var id = One("SELECT ID FROM Web_UserRegFields WHERE FieldName = '职业76' AND IsShow = 1");
		Assert.Contains("职业76", b.Html);
		Click(b, "btnShow", ("CheckedIDS", id));
		Assert.Equal("0", One($"SELECT IsShow FROM Web_UserRegFields WHERE ID = {id}"));
	}

	/// <summary>Guestbook messages from the storefront withdrawn, passed, found, replied to (an empty reply first) and deleted.</summary>
	[Fact]
	public void Guestbook()
	{
		// The guestbook posts go through a plain HttpClient as an anonymous visitor. The form is
		// sent directly, without loading the page first.
		_ = site.Installed;
		var http = new HttpClient { BaseAddress = new Uri(site.Url) };
		foreach (var t in new[] { "留言77a", "留言77b" })
			Assert.Contains("留言发布成功", http.PostAsync("message.aspx", new FormUrlEncodedContent(new Dictionary<string, string> { ["act"] = "gbook", ["Title"] = t, ["Content"] = t + "的内容" })).Result.Content.ReadAsStringAsync().Result);
		var ids = Sql("SELECT ID FROM Web_GBook WHERE Title LIKE '留言77%' ORDER BY Title");
		var b = site.Admin();
		b.Get("weblogin/User_GBook_Manage.aspx");
		// Both messages are withdrawn first, then only the second is passed. Ordered by title,
		// they read 0|1.
		Click(b, "btnSetUnPass", ("CheckedIDS", string.Join(",", ids)));
		Click(b, "btnSetPass", ("CheckedIDS", ids[1]));
		Assert.Equal("0|1", string.Join("|", Sql("SELECT IsPass FROM Web_GBook WHERE Title LIKE '留言77%' ORDER BY Title")));
		// Searching unpassed messages by title finds 留言77a and not the passed 留言77b.
		var html = b.Post("btnSearch", ("txtTitle", "留言77"), ("ddlIsPass", "0"));
		Assert.Contains("留言77a", html);
		Assert.DoesNotContain("留言77b", html);
		Assert.Contains("留言77b的内容", Click(b, "btnEdit", ("CheckedIDS", ids[1])));
		// An empty reply is refused. The next post saves the reply and sets IsRemark to 1.
		Assert.Contains("请输入回复内容", b.Post("btnSave", ("txtRemark", "")));
		b.Post("btnSave", ("txtRemark", "已答复77"));
		Assert.Equal("已答复77", One($"SELECT Remark FROM Web_GBook WHERE ID = {ids[1]} AND IsRemark = 1"));
		b.Get("weblogin/User_GBook_Manage.aspx");
		// btnDelStatus removes 留言77a. One() proves that only 留言77b remains under that title.
		Click(b, "btnDelStatus", ("CheckedIDS", ids[0]));
		Assert.Equal("留言77b", One("SELECT Title FROM Web_GBook WHERE Title LIKE '留言77%'"));
	}

	/// <summary>Member cards, price cards and shop cards made, given to a member, locked; a card's log page.</summary>
	[Fact]
	public void MemberCards()
	{
		// The member is written directly with an empty password. He only receives cards and is
		// never signed in.
		Sql("INSERT INTO Web_User (Name, Email, Password, GroupID, IsLock) VALUES ('m78', 'm78@x.com', '', 1, 0)");
		var user = One("SELECT ID FROM Web_User WHERE Name = 'm78'");
		var b = site.Admin();
		// Each kind of card gets its own number prefix. txtNum01 + txtNum02 starts every number,
		// which is why the queries below look for prefix + "0078".
		foreach (var (kind, prefix) in new[] { ("UserCard", "7801"), ("PriceCard", "7802"), ("ShopCard", "7803") })
		{
			b.Get("weblogin/User_UserCard_Operate.aspx?id=" + kind);
			// A count of 0 is refused before any card is made.
			Assert.Contains("发放数量不能小于1", b.Post("btnAddSubmit", ("txtPrice", "50"), ("txtDispenseCount", "0")));
			Assert.Contains("卡生成成功", b.Post("btnAddSubmit", ("txtPrice", "50"), ("txtDispenseCount", "2"), ("txtNum01", prefix), ("txtNum02", "0078")));
		}
		// Price cards are kept in Web_Card, and the other two kinds in tables named after them.
		foreach (var (page, table, prefix) in new[] { ("User_UserCard_Manage", "Web_UserCard", "7801"), ("User_PriceCard_Manage", "Web_Card", "7802"), ("User_ShopCard_Manage", "Web_ShopCard", "7803") })
		{
			var cards = Sql($"SELECT ID FROM {table} WHERE Number LIKE '{prefix}0078%' ORDER BY ID");
			Assert.Equal(2, cards.Count);
			// Each card list opened with ?id= shows the member, and btnDistribute gives him the
			// checked card.
			Assert.Contains("m78", b.Get($"weblogin/{page}.aspx?id={user}"));
			Click(b, "btnDistribute", ("CheckedIDS", cards[0]));
			Assert.Equal("m78", One($"SELECT UserName FROM {table} WHERE ID = {cards[0]}"));
		}
		// One message per card given: three so far, one of each kind.
		Assert.Equal("3", One("SELECT COUNT(*) FROM Web_UserMsg WHERE MsgTo = 'm78'"));
		// two shop cards given at once (a comma list of ids): both are the member's, each with its message
		b.Get("weblogin/User_UserCard_Operate.aspx?id=ShopCard");
		b.Post("btnAddSubmit", ("txtPrice", "50"), ("txtDispenseCount", "2"), ("txtNum01", "7803"), ("txtNum02", "0079"));
		var more = Sql("SELECT ID FROM Web_ShopCard WHERE Number LIKE '78030079%' ORDER BY ID");
		b.Get($"weblogin/User_ShopCard_Manage.aspx?id={user}");
		Click(b, "btnDistribute", ("CheckedIDS", string.Join(",", more)));
		Assert.Equal(new[] { "m78", "m78" }, Sql("SELECT UserName FROM Web_ShopCard WHERE Number LIKE '78030079%'"));
		// Two more shop cards make five messages, 3 + 2.
		Assert.Equal("5", One("SELECT COUNT(*) FROM Web_UserMsg WHERE MsgTo = 'm78'"));
		// Of the two 78010078 member cards, only the one not given away has a null UserName. One()
		// asserts exactly one such card.
		var card = One("SELECT ID FROM Web_UserCard WHERE Number LIKE '78010078%' AND UserName IS NULL");
		b.Get("weblogin/User_UserCard_Manage.aspx");
		Click(b, "btnLock", ("CheckedIDS", card));
		Assert.Equal("1", One($"SELECT IsLock FROM Web_UserCard WHERE ID = {card}"));
		// The card's log page shows the card number.
		Assert.Contains("78010078", Click(b, "btnViewLog", ("CheckedIDS", card)));
	}

	/// <summary>
	/// Uppercase hex of the MD5 of the string's UTF-8 bytes, the form NewAdmin stores as a
	/// password.
	/// </summary>
	static string Md5(string s) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(s)));
}
