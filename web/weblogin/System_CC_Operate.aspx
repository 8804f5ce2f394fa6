<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_CC_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>CC视频设置</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>CC视频设置</b>
		<table cellpadding="4">
			<tr><td align="right">CC视频用户ID：</td><td><asp:TextBox ID="txt_CCvmsID" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right">启用：</td><td><input type="checkbox" id="cbIsUsed" runat="server" /></td></tr>
			<tr><td></td><td><asp:Button ID="btnAdd" runat="server" Text="保存" OnClick="btnAdd_Click" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
