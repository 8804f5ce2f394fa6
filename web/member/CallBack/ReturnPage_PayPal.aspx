<%@ Page Language="C#" AutoEventWireup="true" Inherits="member_CallBack_ReturnPage_PayPal" %>
<!DOCTYPE html>
<html>
<head><title>PayPal 信用卡支付</title></head>
<body>
<form id="form1" runat="server">
<table>
	<tr><td>名：</td><td><input type="text" id="firstName" runat="server" /></td></tr>
	<tr><td>姓：</td><td><input type="text" id="lastName" runat="server" /></td></tr>
	<tr><td>卡类型：</td><td><asp:DropDownList ID="creditCardType" runat="server">
		<asp:ListItem Value="Visa">Visa</asp:ListItem>
		<asp:ListItem Value="MasterCard">MasterCard</asp:ListItem>
		<asp:ListItem Value="Discover">Discover</asp:ListItem>
		<asp:ListItem Value="Amex">American Express</asp:ListItem>
	</asp:DropDownList></td></tr>
	<tr><td>卡号：</td><td><input type="text" id="creditCardNumber" runat="server" /></td></tr>
	<tr><td>有效期：</td><td><select id="expdate_month" runat="server"><option>01</option><option>02</option><option>03</option><option>04</option><option>05</option><option>06</option><option>07</option><option>08</option><option>09</option><option>10</option><option>11</option><option>12</option></select>
		<select id="expdate_year" runat="server"><option>2025</option><option>2026</option><option>2027</option><option>2028</option><option>2029</option><option>2030</option></select></td></tr>
	<tr><td>安全码：</td><td><input type="text" id="cvv2Number" runat="server" size="4" /></td></tr>
	<tr><td>地址1：</td><td><input type="text" id="address1" runat="server" /></td></tr>
	<tr><td>地址2：</td><td><input type="text" id="address2" runat="server" /></td></tr>
	<tr><td>城市：</td><td><input type="text" id="city" runat="server" /></td></tr>
	<tr><td>州：</td><td><select id="state" runat="server"><option>CA</option><option>NY</option><option>TX</option></select></td></tr>
	<tr><td>邮编：</td><td><input type="text" id="zip" runat="server" /></td></tr>
	<tr><td>金额：</td><td><input type="text" id="amount" runat="server" />
		<select id="currency" runat="server"><option>USD</option><option>CNY</option></select></td></tr>
	<tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="支付" OnClick="btnSubmit_Click" /></td></tr>
</table>
</form>
</body>
</html>
