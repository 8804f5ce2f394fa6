<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_Api_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>论坛接口</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b><asp:Label ID="lblKftApi" runat="server" Text="论坛接口设置"></asp:Label></b>
		<table cellpadding="4">
			<tr><td align="right"><asp:Label ID="lblPath" runat="server" Text="论坛地址："></asp:Label></td><td><asp:TextBox ID="txtPath" runat="server" Width="300"></asp:TextBox><cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtPath" ErrorMessage="请输入论坛地址" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
			<tr><td align="right"><asp:Label ID="lblCount" runat="server" Text="API Key："></asp:Label></td><td><asp:TextBox ID="txtCount" runat="server" Width="300"></asp:TextBox><cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtCount" ErrorMessage="请输入 API Key" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
			<tr><td align="right"><asp:Label ID="lblStyle" runat="server" Text="密钥："></asp:Label></td><td><asp:TextBox ID="txtStyle" runat="server" Width="300"></asp:TextBox><cc2:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtStyle" ErrorMessage="请输入密钥" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
			<tr><td align="right"><asp:Label ID="lblIsUse" runat="server" Text="启用："></asp:Label></td><td><input type="checkbox" id="cbIsUsed" runat="server" /></td></tr>
			<tr><td></td><td><asp:Button ID="btnAdd" runat="server" Text="保存" OnClick="btnAdd_Click" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
