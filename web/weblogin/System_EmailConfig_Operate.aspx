<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_EmailConfig_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>邮件服务器</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:Label ID="lblAdd" runat="server" Text="添加邮件服务器" Font-Bold="true"></asp:Label>
		<asp:Label ID="lblEdit" runat="server" Text="修改邮件服务器" Font-Bold="true" Visible="false"></asp:Label>
		<table cellpadding="4">
			<tr><td align="right"><asp:Label ID="lblSendType" runat="server" Text="发送方式："></asp:Label></td>
				<td><asp:DropDownList ID="ddlSendType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSendType_SelectedIndexChanged"></asp:DropDownList>
					<asp:Label ID="lblCheckResult" runat="server" ForeColor="Red"></asp:Label></td></tr>
			<tr><td align="right"><cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="发信服务器的地址，如 smtp.example.com" /><asp:Label ID="lblSmtp" runat="server" Text="SMTP服务器："></asp:Label></td>
				<td><asp:TextBox ID="txtSmtp" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtSmtp" ErrorMessage="请输入SMTP服务器" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
			<tr><td align="right"><cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Text="一般是 25" /><asp:Label ID="lblPort" runat="server" Text="端口："></asp:Label></td>
				<td><asp:TextBox ID="txtPort" runat="server" Text="25"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPort" ErrorMessage="请输入端口" Display="Dynamic"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtPort" ValidationExpression="^\d{1,5}$" ErrorMessage="端口是数字" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
			<tr><td align="right"><cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Text="收件人看到的发件人名字" /><asp:Label ID="lblName" runat="server" Text="发件人："></asp:Label></td>
				<td><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="txtName" ErrorMessage="请输入发件人" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
			<tr><td align="right"><cc1:HelpCtrl ID="HelpCtrl4" runat="server" ImageURL="images/help.gif" Text="登录邮件服务器的用户名" /><asp:Label ID="lblLoginId" runat="server" Text="登录名："></asp:Label></td>
				<td><asp:TextBox ID="txtLoginId" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtLoginId" ErrorMessage="请输入登录名" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
			<tr><td align="right"><cc1:HelpCtrl ID="HelpCtrl5" runat="server" ImageURL="images/help.gif" Text="登录邮件服务器的密码" /><asp:Label ID="lblLoginPass" runat="server" Text="密码："></asp:Label></td>
				<td><asp:TextBox ID="txtLoginPass" runat="server" TextMode="Password"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtLoginPass" ErrorMessage="请输入密码" Display="Dynamic" Enabled="false"></cc2:RequiredFieldValidator></td></tr>
			<tr><td align="right"><cc1:HelpCtrl ID="HelpCtrl6" runat="server" ImageURL="images/help.gif" Text="发信地址，收件人回复到这里" /><asp:Label ID="lblRevertEmail" runat="server" Text="发信地址："></asp:Label></td>
				<td><asp:TextBox ID="txtRevertEmail" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtRevertEmail" ErrorMessage="请输入发信地址" Display="Dynamic"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtRevertEmail" ValidationExpression="^\S+@\S+$" ErrorMessage="邮箱格式不对" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
			<tr><td align="right"><cc1:HelpCtrl ID="HelpCtrl7" runat="server" ImageURL="images/help.gif" Text="邮件的字符编码" /><asp:Label ID="lblCode" runat="server" Text="编码："></asp:Label></td>
				<td><asp:RadioButtonList ID="rblCode" runat="server" RepeatDirection="Horizontal"></asp:RadioButtonList></td></tr>
			<tr><td align="right"><asp:Label ID="lblIsUsed" runat="server" Text="启用："></asp:Label></td>
				<td><asp:CheckBox ID="cbIsUsed" runat="server" /></td></tr>
			<tr><td align="right"><asp:Label ID="lblEmail" runat="server" Text="测试收件地址："></asp:Label></td>
				<td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtEmail" ValidationExpression="^\S+@\S+$" ErrorMessage="邮箱格式不对" Display="Dynamic"></cc2:RegularExpressionValidator>
					<asp:Button ID="btnSendTest" runat="server" Text="发送测试邮件" OnClick="btnSendTest_Click" CausesValidation="false" /></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
					<asp:Button ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" Visible="false" />
					<input id="iptReset" runat="server" type="reset" value="重置" />
					<input id="btnBack" runat="server" type="button" value="返回" onclick="location.href='System_EmailConfig_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
