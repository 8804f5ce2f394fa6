<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_Cache_Clear" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>清除缓存</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:Label ID="lblTitleAdd" runat="server" Text="缓存已清除。" Font-Bold="true"></asp:Label>
	</form>
</body>
</html>
