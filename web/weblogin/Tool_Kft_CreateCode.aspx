<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Tool.Tool_Kft_CreateCode" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>客服通代码</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:Label ID="lblAdd" runat="server" Text="生成客服通后台代码（weblogin/js/kftcode.js）" Font-Bold="true"></asp:Label>
		<asp:Panel ID="Panel1" runat="server" Visible="false">把下面的代码放到网页中：<br /><asp:Label ID="lbScript" runat="server"></asp:Label></asp:Panel>
		<div style="padding:4px"><asp:Button ID="btnReg" runat="server" Text="生成代码" OnClick="Button1_Click" /></div>
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
