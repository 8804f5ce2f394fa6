<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<meta charset="utf-8" />
	<title>后台登录</title>
</head>
<body style="font-size:14px">
	<form id="form1" runat="server">
	<div style="margin:80px auto;width:360px;padding:20px;border:1px solid #c5d5ea">
		<h3>后台管理登录</h3>
		<table cellpadding="4">
			<tr>
				<td><asp:Label ID="lblUid" runat="server" Text="用户名"></asp:Label></td>
				<td><input type="text" name="username" id="username" maxlength="50" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblpwd" runat="server" Text="密码"></asp:Label></td>
				<td><input type="password" name="password" id="password" maxlength="50" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblVerifyCode" runat="server" Text="验证码"></asp:Label></td>
				<td><input type="text" name="verifycode" id="verifycode" maxlength="4" size="6" />
					<asp:Image ID="VerifyImg" runat="server" AlternateText="验证码" /></td>
			</tr>
			<tr>
				<td></td>
				<td><asp:ImageButton ID="ImgButton" runat="server" ImageUrl="images/login.gif" AlternateText="登录" OnClick="ImgButton_Click" /></td>
			</tr>
		</table>
		<asp:Label ID="lblVersion" runat="server" ForeColor="#999999"></asp:Label>
	</div>
	</form>
</body>
</html>
