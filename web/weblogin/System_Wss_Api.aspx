<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_Wss_Api" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>网站统计</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:Label ID="lblAdd" runat="server" Text="网站统计（CNZZ）" Font-Bold="true"></asp:Label>
		<asp:Panel ID="Panel1" runat="server" Visible="false">把下面的代码放到网页中：<br /><asp:Label ID="lbScript" runat="server"></asp:Label></asp:Panel>
		<div style="padding:4px"><asp:Button ID="btnReg" runat="server" Text="开通统计" OnClick="Button1_Click" />
			<asp:Button ID="btnLogin" runat="server" Text="查看统计" OnClick="Button2_Click" Visible="false" /></div>
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
