/*
 * Drives the back office catalogue pages as a logged-in administrator and checks the outcome in
 * two ways: in the HTML a page sends back, and in the rows that site.Sql reads from the shop's
 * database. Each test starts from a browser given by site.Admin(). It posts the forms of the page
 * it last loaded, and the text of the latest response is read from b.Html. All tests in the "site"
 * collection share one site and one database. So they rely on seeded rows (categories 3 to 5,
 * product 6, type 1) and pick names and numbers that no other test uses.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace BrineRio.Tests;

/// <summary>The admin catalogue, driven through the back office pages.</summary>
[Collection("site")]
public class AdminCatalogueTests(Site site)
{
	/// <summary>
	/// Takes the first column of the first row. On an empty result the indexer throws, so a lookup
	/// of a row that should exist also acts as an existence check.
	/// </summary>
	string One(string sql) => site.Sql(sql)[0];

	/// <summary>Presses a LinkButton, an AutoPostBack list or any other control that posts back by script.</summary>
	static string Click(Browser b, string target, params (string, string)[] values) => b.Post(null, [("__EVENTTARGET", target), .. values]);

	/// <summary>Adds a product through the product form and returns its ID.</summary>
	string AddProduct(Browser b, string query, string name, string number, params (string, string)[] more)
	{
		// The query string picks the kind of product form, such as a category or act=change /
		// act=score, and it must be loaded before the post so that the post submits this form.
		b.Get("weblogin/Product_Product_Operate.aspx?" + query);
		// A market price of 20 and a member price of 10 are enough to pass the form's checks; the
		// fields in more are sent after these.
		Assert.Contains("操作成功", Click(b, "btnAdd", [("txtName", name), ("txtNumber", number), ("txtProductMarketPrice", "20"), ("txtMemberPrice", "10"), .. more]));
		// The product is found again by its number, so every caller must pass a number that is
		// unique across the shared database.
		return One($"SELECT ID FROM Web_Product WHERE Number = '{number}'");
	}

	[Fact]
	public void Categories()
	{
		var b = site.Admin();
		b.Get("weblogin/Product_Category_Operate.aspx");
		// Moves brand 1 into the selected brands before the category is saved; this is where the
		// single Web_BrandCategory row checked below comes from.
		b.Post("btnAddBrand", ("lbNonSelectBrand", "1"));
		Assert.Contains("操作成功", b.Post("btnAdd", ("txtName", "类目甲"), ("txtOrderId", "20")));
		// Category names here are unique in the shared database, so the first row found is the new
		// category.
		var head = One("SELECT ID FROM Web_Category WHERE Name = '类目甲'");
		Assert.Equal("1", One($"SELECT COUNT(*) FROM Web_BrandCategory WHERE CategoryID = {head}"));
		Assert.Contains("类目甲", b.Get("weblogin/Product_ProductCategory_Manage_Dialog.aspx"));
		// A visitor who has not logged in gets no form from this dialog, so its absence shows that
		// the page refused access.
		Assert.DoesNotContain("<form", site.NewBrowser().Get("weblogin/Product_ProductCategory_Manage_Dialog.aspx"));	// not for a visitor without login
		b.Get("weblogin/Product_Category_Operate.aspx");
		// hftxtHeadID carries the parent's ID, the value the picker's script fills in, and
		// txtHeadID only shows the parent's name.
		b.Post("btnAdd", ("txtName", "类目乙"), ("hftxtHeadID", head), ("txtHeadID", "类目甲"), ("txtOrderId", "21"));
		// Family lists the ancestor IDs wrapped in commas. For example, a parent with ID 7 gives
		// ",7,".
		Assert.Equal($",{head},", One("SELECT Family FROM Web_Category WHERE Name = '类目乙'"));
		Assert.Contains("类目乙", b.Get("weblogin/Product_Category_Manage.aspx"));
		// CheckedIDS is the field that carries the IDs of the grid rows whose boxes are ticked, so
		// this deletes exactly one category.
		Click(b, "btnDel", ("CheckedIDS", One("SELECT ID FROM Web_Category WHERE Name = '类目乙'")));
		Assert.Empty(site.Sql("SELECT ID FROM Web_Category WHERE Name = '类目乙'"));
		// an empty name is stopped in the browser
		Assert.Contains("controltovalidate = \"txtName\"", b.Get("weblogin/Product_Category_Operate.aspx"));
	}

	[Fact]
	public void Products()
	{
		var b = site.Admin();
		b.Get("weblogin/Product_Product_Operate.aspx");
		// Walks the category picker by clicking 数码产品 and then 手机. The regex pulls the postback
		// target out of the HTML-encoded __doPostBack('target','') link, where &#39; is the quote.
		foreach (var name in new[] { "数码产品", "手机" })
			Click(b, Regex.Match(b.Html, $"__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">{name}<").Groups[1].Value);
		// CategorySubmit confirms the chosen category, and only then is the product form posted.
		b.Post("CategorySubmit");
		Assert.Contains("操作成功", Click(b, "btnAdd", ("txtName", "测试机甲"), ("txtNumber", "TJ001"), ("txtProductMarketPrice", "1299"), ("txtMemberPrice", "999"), ("txtStorage", "12"), ("ddlBrandId", "1")));
		var id = One("SELECT ID FROM Web_Product WHERE Number = 'TJ001'");
		b.Get("weblogin/Product_Product_Operate.aspx?categoryid=4");
		// A second product with the number TJ001 is refused; the count below stays at 1.
		Assert.Contains("商品编号:TJ001 已存在", Click(b, "btnAdd", ("txtName", "测试机重"), ("txtNumber", "TJ001"), ("txtProductMarketPrice", "20"), ("txtMemberPrice", "10")));
		Assert.Equal("1", One("SELECT COUNT(*) FROM Web_Product WHERE Number = 'TJ001'"));
		Assert.Equal("12", One($"SELECT Storage FROM Web_Product WHERE ID = {id}"));
		// The public product page is fetched by a visitor, and the member price is expected with
		// two decimals (999.00).
		var page = site.NewBrowser().Get("product.aspx?id=" + id);
		Assert.Contains("测试机甲", page);
		Assert.Contains("999.00", page);
		var second = AddProduct(b, "categoryid=4", "测试机乙", "TJ002");
		Assert.Contains("测试机乙", b.Get("weblogin/Product_Product_Manage.aspx"));
		// A search for the name 测试机 must not list the seeded product numbered P0001.
		Assert.DoesNotContain("P0001", b.Post("Button1", ("txtName", "测试机")));
		// another admin opening the full list meanwhile does not swap the searched list under this one
		site.Admin().Get("weblogin/Product_Product_Manage.aspx");
		// Moving a product up re-renders this admin's searched list, not the full list the other
		// admin just opened, so the searched list must belong to each session.
		Assert.DoesNotContain("P0001", Click(b, "btnUp", ("CheckedIDS", id)));
		Assert.Matches("(?s)测试机甲.*测试机乙", b.Html);
		b.Get("weblogin/Product_Product_Operate.aspx?id=" + id);
		// A fitting posted with an empty price is refused with a message rather than saved.
		Assert.Contains("配件的价格不能为空", b.Post("btnADDFitting", ("ddlFitType", "0"), ("txtFittingPrice", "")));
		Click(b, "btnEdit", ("txtMemberPrice", "888"));
		// The price is cast to int so that the stored decimal compares as the plain text 888.
		Assert.Equal("888", One($"SELECT CAST(MemberPrice AS int) FROM Web_Product WHERE ID = {id}"));
		b.Get("weblogin/Product_Product_Manage.aspx");
		Click(b, "btnDel", ("CheckedIDS", second));
		Assert.Empty(site.Sql($"SELECT ID FROM Web_Product WHERE ID = {second}"));
		b.Get("weblogin/Product_ProductNumber_Manage_Dialog.aspx?box=txtNumber");
		// With rule type 1 the number dialog fills the box with exactly twelve digits.
		Assert.Matches("value=\"\\d{12}\"", b.Post("btnConfirm", ("ddlRuleType", "1")));
	}

	[Fact]
	public void FormFields()
	{
		var b = site.Admin();
		b.Get("weblogin/Product_Product_Operate_Config.aspx");
		// Posting the checkbox empty turns off the video row for the add form.
		Assert.Contains("保存成功", b.Post("btnConfirm", ("CheckBoxID_Add_trVideo", "")));
		Assert.DoesNotContain("txtVideoName", b.Get("weblogin/Product_Product_Operate.aspx?categoryid=4"));
		// The edit form for product 1 still shows the video field, so the setting only affects
		// adding.
		Assert.Contains("txtVideoName", b.Get("weblogin/Product_Product_Operate.aspx?id=1"));
		b.Get("weblogin/Product_Product_Operate_Config.aspx");
		// Turns the video row back on, so later tests in the shared site see the default form.
		b.Post("btnConfirm", ("CheckBoxID_Add_trVideo", "True"));
		Assert.Contains("txtVideoName", b.Get("weblogin/Product_Product_Operate.aspx?categoryid=4"));
	}

	[Fact]
	public void TypesPropertiesFittings()
	{
		var b = site.Admin();
		Assert.Contains("服装", b.Get("weblogin/Product_ProductType_Manage.aspx"));
		Click(b, "btnAdd");
		// An empty type name is refused with a message, and nothing is written.
		Assert.Contains("请输入类型名称", b.Post("btnSave", ("txtName", "")));
		Assert.Contains("操作成功", b.Post("btnSave", ("txtName", "类型甲")));
		string typeId = site.Sql("SELECT ID FROM Web_ProductType WHERE Name = '类型甲'")[0];
		Assert.Contains("value=\"类型甲\"", b.Get("weblogin/Product_ProductType_Operate.aspx?id=" + typeId));
		b.Post("btnSave", ("txtName", "类型甲改"));
		Assert.Equal(new[] { "类型甲改" }, site.Sql("SELECT Name FROM Web_ProductType WHERE ID = " + typeId));
		Assert.Contains("类型甲改", b.Get("weblogin/Product_ProductType_Manage.aspx"));
		// Moving the new type up is expected to place it before the seeded type 数码 in the list
		// that comes back.
		Assert.Matches("(?s)类型甲改.*数码", Click(b, "btnUp", ("CheckedIDS", typeId)));
		Click(b, "btnToProductTypeList", ("CheckedIDS", "1"));
		Click(b, "btnAdd");
		Assert.Contains("操作成功", b.Post("btnAdd", ("txtName", "面料甲"), ("rblInputType", "0")));
		b.Get("weblogin/Product_Property_Operate.aspx?typeid=1");
		// rblInputType$1 is the second radio item; its postback with the value 1 switches the form
		// to the input type that takes a list of values.
		Click(b, "rblInputType$1", ("rblInputType", "1"));
		b.Post("btnPropertyValueAdd", ("txtName", "版型甲"), ("txtPropertyValue", "修身"));
		// The second value is posted without txtName; the name typed with the first value is still
		// expected to be saved with the property.
		b.Post("btnPropertyValueAdd", ("txtPropertyValue", "宽松"));
		b.Post("btnAdd");
		// The join counts the values stored for the property 版型甲; both 修身 and 宽松 must be there.
		Assert.Equal("2", One("SELECT COUNT(*) FROM Web_PropertyValue V INNER JOIN Web_Property P ON P.ID = V.PropertyID WHERE P.Name = '版型甲'"));
		Assert.Contains("版型甲", b.Get("weblogin/Product_Property_Manage.aspx?id=1"));
		b.Get("weblogin/Product_Property_Operate.aspx");
		// Without a typeid in the query the property has no type, so the save is refused.
		Assert.Contains("请选择属性", b.Post("btnAdd", ("txtName", "无类型"), ("rblInputType", "0")));
		b.Get("weblogin/Product_FittingType_Operate.aspx?typeid=2");
		b.Post("btnAdd", ("txtName", "电池甲"));
		Assert.Contains("电池甲", b.Get("weblogin/Product_FittingType_Manage.aspx?id=2"));
	}

	[Fact]
	public void Specifications()
	{
		var b = site.Admin();
		b.Get("weblogin/Product_Specification_Add.aspx");
		// The first click only adds an empty value row (Repeater1$ctl00). The second click fills
		// that row with 红 and adds row ctl01, which the save then fills with 绿.
		b.Post("btnAddSpecValue");
		b.Post("btnAddSpecValue", ("Repeater1$ctl00$TBSpecValue", "红"));
		Assert.Contains("操作成功", b.Post("btnAdd", ("txtName", "颜色甲"), ("Repeater1$ctl01$TBSpecValue", "绿")));
		var id = One("SELECT ID FROM Web_Specification WHERE Name = '颜色甲'");
		// The values are ordered by ID, so they come back in the order they were entered: 红,绿.
		Assert.Equal("红,绿", string.Join(",", site.Sql($"SELECT Value FROM Web_SpecValue WHERE SpecID = {id} ORDER BY ID")));
		b.Get("weblogin/Product_Specification_Add.aspx");
		b.Post("btnAddSpecValue");
		b.Post("btnAdd", ("txtName", "尺码甲"), ("Repeater1$ctl00$TBSpecValue", "大"));
		Assert.Contains("颜色甲", b.Get("weblogin/Product_Specification_Manage.aspx"));
		Assert.Matches("(?s)尺码甲.*颜色甲", Click(b, "btnUp", ("CheckedIDS", One("SELECT ID FROM Web_Specification WHERE Name = '尺码甲'"))));
		// an emptied value is kept as “无”
		b.Get("weblogin/Product_Specification_Add.aspx?id=" + id);
		// Renames the first value and empties the second; the check below expects the emptied one
		// to be stored as 无.
		b.Post("btnEdit", ("Repeater1$ctl00$TBSpecValue", "大红"), ("Repeater1$ctl01$TBSpecValue", ""));
		Assert.Equal("大红,无", string.Join(",", site.Sql($"SELECT Value FROM Web_SpecValue WHERE SpecID = {id} ORDER BY ID")));
		b.Get("weblogin/Product_Specification_Manage.aspx");
		Click(b, "btnDel", ("CheckedIDS", id));
		// Deleting a specification also removes its values.
		Assert.Empty(site.Sql($"SELECT ID FROM Web_SpecValue WHERE SpecID = {id}"));
		// a list of two pages keeps its order when paged, and after a sort by name the second page goes on with that sort
		site.Sql(string.Join("; ", Enumerable.Range(0, 20).Select(k => $"INSERT INTO Web_Specification (Name, OrderID) VALUES ('SP{k:00}', {200 - k})")));
		// Finds the 下一页 pager link in the current page and clicks it, so it always pages from
		// whatever list was rendered last.
		string Next() => Click(b, Regex.Match(b.Html, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\"[^>]*>下一页<").Groups[1].Value);
		b.Get("weblogin/Product_Specification_Manage.aspx");
		// SP00, which carries the largest OrderID (200), is expected on the second page of the
		// default order.
		Assert.Contains("SP00", Next());
		// The name SP&1 contains an ampersand, so the sorted page shows whether names stay
		// HTML-encoded.
		site.Sql("INSERT INTO Web_Specification (Name, OrderID) VALUES ('SP&1', 300)");
		b.Get("weblogin/Product_Specification_Manage.aspx");
		// The argument Sort$Name is the grid's postback for a click on the Name header.
		Assert.Contains(">SP&amp;1<", Click(b, "GridViewShow", ("__EVENTARGUMENT", "Sort$Name")));	// a sort keeps the names HTML-encoded
		// After the name sort the second page must still be sorted by name, running from SP15 to
		// SP19, rather than fall back to the default order.
		Assert.Matches("(?s)SP15.*SP19", Next());
		Assert.DoesNotContain("SP00", b.Html);
		// Each underscore in LIKE matches exactly one character, so 'SP__' removes SP00 to SP19
		// and also SP&1, which has two characters after SP.
		site.Sql("DELETE FROM Web_Specification WHERE Name LIKE 'SP__'");
	}

	[Fact]
	public void ChangeAndScoreProducts()
	{
		var b = site.Admin();
		// act=change makes a buy-in product whose needed price is 100.
		var change = AddProduct(b, "act=change&categoryid=3", "换购甲", "HJ001", ("txtNeedPrice", "100"));
		// act=score makes a product bought with 500 points.
		var score = AddProduct(b, "act=score&categoryid=3", "积分甲", "JJ001", ("txtChangeScore", "500"));
		// Both the flag IsChangedBuy and the NeedPrice of 100 must be stored for the buy-in
		// product.
		Assert.Equal("1", One($"SELECT IsChangedBuy FROM Web_Product WHERE ID = {change} AND NeedPrice = 100"));
		Assert.Contains("换购甲", b.Get("weblogin/Product_ProductChange_Manage.aspx"));
		Assert.Contains("积分甲", b.Get("weblogin/Product_ProductScore_Manage.aspx"));
		// Turning the points product back into a normal product drops it from the points list, and
		// its IsChanged flag becomes 0.
		Assert.DoesNotContain("积分甲", Click(b, "btnChangeNormalProduct", ("CheckedIDS", score)));
		Assert.Equal("0", One($"SELECT IsChanged FROM Web_Product WHERE ID = {score}"));
	}

	[Fact]
	public void Stock()
	{
		var b = site.Admin();
		// Starts with a stock of 10, which the two movements below change to 15 and then to 12.
		var id = AddProduct(b, "categoryid=3", "库存甲", "KJ001", ("txtStorage", "10"));
		b.Get("weblogin/Product_StockLog_Operate.aspx");
		b.Post("btnSearch", ("txtSearchProductName", "库存甲"));
		// Picking the product in the list posts back, which sets the product for the stock entry
		// that follows.
		Click(b, "ddlProductList", ("ddlProductList", id));
		// ddlIsOut 0 books stock in: 10 + 5 = 15.
		Assert.Contains("操作成功", b.Post("btnAdd", ("ddlIsOut", "0"), ("txtCount", "5")));
		Assert.Equal("15", One($"SELECT Storage FROM Web_Product WHERE ID = {id}"));
		b.Get($"weblogin/Product_StockLog_Operate_Dialog.aspx?window=close&productid={id}");
		// With window=close the dialog answers with a script that closes the window; ddlIsOut 1
		// books stock out: 15 - 3 = 12.
		Assert.Contains("window.close", b.Post("btnAdd", ("ddlIsOut", "1"), ("txtCount", "3")));
		Assert.Equal("12", One($"SELECT Storage FROM Web_Product WHERE ID = {id}"));
		b.Get("weblogin/Product_StockLog_Manage.aspx");
		// Both movements, in and out, are expected as log rows with the product's name.
		Assert.Equal(2, Regex.Matches(b.Post("btnSearch", ("txtName", "库存甲")), ">库存甲<").Count);
	}

	[Fact]
	public void OutOfStockQuestionsShippingAdvices()
	{
		var b = site.Admin();
		foreach (var n in new[] { "缺货甲", "缺货乙" })
			site.Sql($"INSERT INTO Web_OutStock (ProductID, Count, UserName, TrueName, Telephone, IsDeal) VALUES (6, 2, 'ostom', '{n}', '1', 0)");
		Assert.Contains("缺货乙", b.Get("weblogin/Product_OutStock_Manage.aspx"));
		var id = One("SELECT ID FROM Web_OutStock WHERE TrueName = '缺货甲'");
		var other = One("SELECT ID FROM Web_OutStock WHERE TrueName = '缺货乙'");
		// Editing needs exactly one checked registration; two checked IDs are refused.
		Assert.Contains("请选择一条缺货登记", Click(b, "btnEdit", ("CheckedIDS", id + "," + other)));
		b.Get("weblogin/Product_OutStock_Manage.aspx");
		Assert.Contains("缺货乙", Click(b, "btnEdit", ("CheckedIDS", other)));
		Assert.Contains("操作成功", b.Post("btnSave", ("cbIsDeal", "on"), ("txtDealRemark", "已到货")));
		// DealName is expected to be the name of the logged-in administrator, admin.
		Assert.Equal("已到货", One($"SELECT DealRemark FROM Web_OutStock WHERE ID = {other} AND IsDeal = 1 AND DealName = 'admin'"));
		b.Get("weblogin/Product_OutStock_Manage.aspx");
		Click(b, "btnInStock", ("CheckedIDS", id));
		// The in-stock button ends on the stock log form for the registration's product; b.Address
		// is the address that was finally loaded.
		Assert.Contains("Product_StockLog_Operate.aspx?productid=6", b.Address.ToString());
		b.Get("weblogin/Product_OutStock_Manage.aspx");
		Click(b, "btnDel", ("CheckedIDS", id));
		Assert.Empty(site.Sql("SELECT ID FROM Web_OutStock WHERE TrueName = '缺货甲'"));
		site.Sql("INSERT INTO Web_ProductAsk (Type, ProductID, UserName, Content, IsDel, IsRemark, Pleased, Displeased) VALUES ('', 6, 'askamy', '有现货吗甲', 0, 0, 0, 0)");
		var ask = One("SELECT ID FROM Web_ProductAsk WHERE Content = '有现货吗甲'");
		Assert.Contains("有现货吗甲", b.Get("weblogin/Product_Ask_Manage.aspx"));
		b.Get("weblogin/Product_Ask_Operate.aspx?id=" + ask);
		b.Post("btnAddSubmit", ("txtRemark", "有货"));
		Assert.Equal("有货", One($"SELECT Remark FROM Web_ProductAsk WHERE ID = {ask}"));
		site.Sql("INSERT INTO Web_Order (Number, UserName, SendName) VALUES ('SA0001', 'satom', '收货甲')");
		b.Get("weblogin/Product_ShippingAdvice_Operate.aspx?OrderNumber=SA0001");
		// The order list's placeholder value 0 counts as no order chosen.
		Assert.Contains("请选择订单号", b.Post("btnAdd", ("ddlOrderNumber", "0")));
		b.Post("btnAdd", ("ddlOrderNumber", "SA0001"), ("txtExpressCompany", "顺丰"), ("txtExpressNumber", "SF0001"), ("txtSendDate", "2024-01-02"));
		// The advice takes its TrueName from the order's SendName; only the express details were
		// posted.
		Assert.Equal("收货甲", One("SELECT TrueName FROM Web_ShippingAdvice WHERE ExpressNumber = 'SF0001'"));
		Assert.Contains("SF0001", b.Get("weblogin/Product_ShippingAdvice_Manage.aspx"));
		var menu = b.Get("weblogin/index.aspx");
		// The admin menu must link the pages for questions and shipping advice.
		Assert.Contains("href=\"Product_Ask_Manage.aspx\"", menu);
		Assert.Contains("href=\"Product_ShippingAdvice_Manage.aspx\"", menu);
	}

	[Fact]
	public void BrowsingHistory()
	{
		// The history is recorded for a visitor who is not logged in.
		var v = site.NewBrowser();
		v.Get("product.aspx?id=2");
		v.Get("product.aspx?id=3");
		// That visitor's views are stored under a generated UserName; the newest view row gives
		// it.
		var guid = One("SELECT TOP 1 UserName FROM Web_ProductView ORDER BY ID DESC");
		var b = site.Admin();
		var list = b.Get("weblogin/Product_Browser_List.aspx?guid=" + guid);
		Assert.Contains("华星智能手机 X2", list);
		Assert.Contains("华星轻薄笔记本", list);
		// Deletes only the view of product 2, so product 3 is left as the only entry.
		Click(b, "btnDel", ("CheckedIDS", One($"SELECT ID FROM Web_ProductView WHERE UserName = '{guid}' AND ProductID = 2")));
		Assert.Equal("3", string.Join(",", site.Sql($"SELECT ProductID FROM Web_ProductView WHERE UserName = '{guid}'")));
	}

	[Fact]
	public void Shortcuts()
	{
		var b = site.Admin();
		b.Get("weblogin/Product_Shortcut_Manage.aspx");
		// The first shortcut is added by itself; the second post both adds 快捷乙 and must list it.
		b.Post("btnSub", ("txtShotCut", "快捷甲"));
		Assert.Contains("快捷乙", b.Post("btnSub", ("txtShotCut", "快捷乙")));
		Click(b, "btnEdit", ("CheckedIDS", One("SELECT ID FROM Web_ProductShotCut WHERE ShotCut = '快捷乙'")));
		// Renames 快捷乙 to 快捷丙, turns it off and makes it the default.
		b.Post("btnUpdate", ("txtShotCut", "快捷丙"), ("rblIsUsed", "0"), ("rblIsDefault", "1"));
		// Ordered by ID, 快捷甲 (added first) is still in use (1), while 快捷丙 is off (0).
		Assert.Equal(new[] { "1", "0" }, site.Sql("SELECT IsUsed FROM Web_ProductShotCut WHERE ShotCut IN ('快捷甲', '快捷丙') ORDER BY ID"));
		Assert.DoesNotContain("快捷甲", Click(b, "btnDel", ("CheckedIDS", One("SELECT ID FROM Web_ProductShotCut WHERE ShotCut = '快捷甲'"))));
	}

	[Fact]
	public void NumberRules()
	{
		var b = site.Admin();
		b.Get("weblogin/Product_Rule_Manage.aspx?categoryid=1");
		Click(b, "btnAdd");
		// Each new rule needs its own btnAdd click before btnAddT saves it.
		b.Post("btnAddT", ("txtName", "规则甲"), ("txtCode", "GA"));
		Click(b, "btnAdd");
		// Rule codes must be unique: a second GA is refused.
		Assert.Contains("编号不能重复", b.Post("btnAddT", ("txtName", "规则乙"), ("txtCode", "GA")));
		// Stores a name that contains a quote, to show that it is saved exactly as typed.
		b.Post("btnAddT", ("txtName", "O'Neil规则"), ("txtCode", "GO"));	// a name with a quote is kept as typed, so a second one is refused
		Click(b, "btnAdd");
		// The duplicate check matches the name with its quote, so a second O'Neil规则 is refused.
		Assert.Contains("名称不能重复", b.Post("btnAddT", ("txtName", "O'Neil规则"), ("txtCode", "GP")));
		Assert.Equal("O'Neil规则", One("SELECT Name FROM Web_Rule WHERE Value = 'GO'"));
		b.Post("btnAddT", ("txtName", "规则乙"), ("txtCode", "GB"));
		Assert.Contains("规则乙", b.Get("weblogin/Product_Rule_Manage.aspx?categoryid=1"));
		b.Get("weblogin/Product_ProductNumber_Manage_Dialog.aspx?box=txtNumber");
		// The dialog's value 0 means that no rule is chosen, which is refused.
		Assert.Contains("请至少选择一项规则", b.Post("btnConfirm", ("ddlrule0", "0")));
		// The rule GB is expected to give GB000001 for its first number.
		Assert.Contains("value=\"GB000001\"", b.Post("btnConfirm", ("ddlrule0", "GB")));
	}

	[Fact]
	public void BulkEdit()
	{
		var b = site.Admin();
		var ids = new[] { AddProduct(b, "categoryid=5", "批量甲", "PL001"), AddProduct(b, "categoryid=5", "批量乙", "PL002") };
		b.Get("weblogin/Product_MultiEditProduct_List.aspx");
		// Choosing category 5 posts back and fills the list of products that can be picked.
		Click(b, "ddlCategory", ("ddlCategory", "5"));
		// The column field lbAttribute holds the column and the label the grid shows for it; with
		// no products picked the confirm is refused.
		Assert.Contains("请选择商品", b.Post("btnConfirm", ("lbAttribute", "MemberPrice,MemberPrice AS 销售价")));
		// Each product ID is moved into the selection by its own post.
		foreach (var id in ids) b.Post("btnAdd", ("lbNonSelectProduct", id));
		b.Post("btnConfirm", ("lbAttribute", "MemberPrice,MemberPrice AS 销售价"));
		// A further postback with no event target, before the grid is read.
		b.Post(null);
		Assert.Contains("批量乙", b.Html);
		// ctl02 and ctl03 are the grid's first two data rows, and 销售价 is the column label given
		// above. Both products get 77.
		Assert.Contains("操作成功", b.Post("btnEdit", ("GridViewProduct$ctl02$销售价", "77"), ("GridViewProduct$ctl03$销售价", "77")));
		Assert.Equal("77,77", string.Join(",", site.Sql($"SELECT CAST(MemberPrice AS int) FROM Web_Product WHERE ID IN ({ids[0]}, {ids[1]})")));
		// The bulk edit must also change Price in Web_TrueProduct, not only MemberPrice in
		// Web_Product.
		Assert.Equal("77,77", string.Join(",", site.Sql($"SELECT CAST(Price AS int) FROM Web_TrueProduct WHERE ProductID IN ({ids[0]}, {ids[1]})")));
		// a bulk upload: a row whose price is no number is not added (under no category, with its numbers lost)
		b.Get("weblogin/Product_MultiUpLoad_Operate.aspx");
		// The first line holds field names and the second holds labels. In the two data rows,
		// BulkTwo's price "12元" is not a number.
		var csv = "Name,Number,MemberPrice,Storage\n名称,编号,价格,库存\nBulkOne,PLU001,12,5\nBulkTwo,PLU002,12元,5\n";
		b.Attach(("fuProduct", "products.csv", System.Text.Encoding.UTF8.GetBytes(csv))).Post("btnAdd", ("ddlCategory", "5"));
		b.Post("btnInputRecord");
		// STR pads the number on the left and LTRIM removes the padding. Only PLU001 is expected,
		// in category 5 and at price 12.
		Assert.Equal("PLU001:5:12", string.Join(",", site.Sql("SELECT Number + ':' + LTRIM(STR(CategoryID)) + ':' + LTRIM(STR(MemberPrice)) FROM Web_Product WHERE Number LIKE 'PLU%'")));
	}

	[Fact]
	public void VirtualCards()
	{
		var b = site.Admin();
		// rblIsVirtual 1 makes this a product sold as cards.
		var id = AddProduct(b, "categoryid=3", "点卡甲", "DK001", ("rblIsVirtual", "1"));
		b.Get("weblogin/Product_VirtualCard_Manage.aspx?productid=" + id);
		b.Post("btnAddT", ("txtCardNumber", "CARDA001"), ("txtCardPassWord", "pw1"));
		b.Post("btnAddT", ("txtCardNumber", "CARDA002"), ("txtCardPassWord", "pw2"));
		// A card number that already exists is refused, so the product keeps its two cards.
		Assert.Contains("该卡号已存在", b.Post("btnAddT", ("txtCardNumber", "CARDA001"), ("txtCardPassWord", "pw3")));
		Assert.Equal("2", One($"SELECT COUNT(*) FROM Web_VirtualCard WHERE ProductID = {id}"));
		// The page is opened without productid and must still list this product's cards.
		var list = b.Get("weblogin/Product_VirtualCard_Manage.aspx");
		Assert.Contains("CARDA002", list);
		// MAX(ID) is the card added last, CARDA002, which leaves one card.
		Click(b, "btnDel", ("CheckedIDS", One($"SELECT MAX(ID) FROM Web_VirtualCard WHERE ProductID = {id}")));
		Assert.Equal("1", One($"SELECT COUNT(*) FROM Web_VirtualCard WHERE ProductID = {id}"));
	}
}
