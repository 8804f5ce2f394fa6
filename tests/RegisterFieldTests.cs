using Xunit;

namespace BrineRio.Tests;

/// <summary>On the storefront: registration fields added in the back office show on the register page.</summary>
[Collection("site")]
public class RegisterFieldTests(Site site)
{
	/// <summary>A text field and a choice field are added; the register page shows both, and a member registering there has the values stored.</summary>
	[Fact]
	public void AddedFieldsShowOnRegisterPage()
	{
		var b = site.Admin();
		b.Get("weblogin/User_RegFields_Operate.aspx");
		b.Post("btnAddSubmit", ("txtFieldName", "单位76r"), ("txtDescription", "填写单位名称"));
		b.Get("weblogin/User_RegFields_Operate.aspx");
		b.Post("btnAddSubmit", ("txtFieldName", "行业76r"), ("ddlInputType", "4"), ("txtInputValue", "零售|批发"));
		string unit = site.Sql("SELECT keyword FROM Web_UserRegFields WHERE FieldName = '单位76r'")[0], trade = site.Sql("SELECT keyword FROM Web_UserRegFields WHERE FieldName = '行业76r'")[0];
		var u = site.NewBrowser();
		Assert.Contains($"单位76r：</td><td><input type=\"text\" name=\"{unit}\" /> 填写单位名称", u.Get("register.aspx"));
		Assert.Contains($"<select name=\"{trade}\"><option>零售</option><option>批发</option></select>", u.Html);
		Assert.Contains("注册成功", u.Submit("regForm", ("txtUID", "reg76r"), ("txtEmail", "reg76r@example.com"), ("txtPass01", "secret76"), (unit, "示例单位"), (trade, "批发")));
		var stored = site.Sql("SELECT fields FROM Web_UserFields WHERE username = 'reg76r'")[0];
		Assert.Contains("示例单位", stored);
		Assert.Contains("批发", stored);
		Assert.DoesNotContain("''", stored);	// quoted once: the page escapes the list, the provider stores it as given
		u.Get("member/User_Informaion_Manage.aspx");
		Assert.Contains("修改成功", u.Post("btnEdit", ("txtTrueName", "注册七六"), ("txtAddress", "人民路76号")));
		Assert.Equal(stored, site.Sql("SELECT fields FROM Web_UserFields WHERE username = 'reg76r'")[0]);	// the values shown on the profile page are saved again
	}
}
