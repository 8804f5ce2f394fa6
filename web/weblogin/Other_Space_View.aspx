<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Other_Space_View" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>空间占用</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:Label ID="lblAdd" runat="server" Text="空间占用" Font-Bold="true"></asp:Label>
		<table cellpadding="4">
			<asp:Repeater ID="rptSpaceSize" runat="server">
				<ItemTemplate>
			<tr><td align="right"><%# Eval("Name") %></td>
				<td><div style="background:#6a9ad8;height:10px;width:<%# Eval("Width") %>px"></div></td>
				<td><%# Eval("Size") %></td></tr>
				</ItemTemplate>
			</asp:Repeater>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
