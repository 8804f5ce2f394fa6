<%@ Page Language="C#" AutoEventWireup="true" Inherits="member_dzapi" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>论坛登录</title></head>
<body>
	<form id="form1" runat="server">
		<input type="text" id="call_id" runat="server" value="9" style="display: none" />
		<input type="text" id="sig" runat="server" style="display: none" />
		<asp:Button ID="Button1" runat="server" Text="登录论坛" OnClick="Button1_Click" />
	</form>
</body>
</html>
