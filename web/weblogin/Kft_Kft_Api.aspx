<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Kft_Kft_Api" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>客服通</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b><asp:Label ID="lblKftApi" runat="server" Text="客服通设置"></asp:Label></b>
		<table cellpadding="4">
			<tr><td align="right"><asp:Label ID="lblCount" runat="server" Text="客服通帐号："></asp:Label></td><td><asp:TextBox ID="txtCount" runat="server" Width="200"></asp:TextBox><cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtCount" ErrorMessage="请输入帐号" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
			<tr><td align="right"><asp:Label ID="lblStyle" runat="server" Text="图标样式："></asp:Label></td><td><asp:TextBox ID="txtStyle" runat="server" Width="60"></asp:TextBox><cc2:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtStyle" ErrorMessage="请输入样式" Display="Dynamic"></cc2:RequiredFieldValidator><cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtStyle" ValidationExpression="^\d+$" ErrorMessage="样式是数字" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
			<tr><td align="right"><asp:Label ID="lblIsUse" runat="server" Text="启用："></asp:Label></td><td><input type="checkbox" id="cbIsUsed" runat="server" /></td></tr>
			<tr><td></td><td><asp:Button ID="btnAdd" runat="server" Text="保存" OnClick="btnAdd_Click" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
