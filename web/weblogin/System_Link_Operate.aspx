<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_Link_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>友情链接</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>友情链接</b>
		<table cellpadding="4">
			<tr><td align="right">名称：</td>
				<td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">网址：</td>
				<td><asp:TextBox ID="txtHref" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right">类型：</td>
				<td><asp:RadioButtonList ID="rblType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">文字链接</asp:ListItem><asp:ListItem Value="1">图片链接</asp:ListItem></asp:RadioButtonList></td></tr>
			<tr><td align="right">图片位置：</td>
				<td><asp:RadioButtonList ID="rblImgType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">本站图片</asp:ListItem><asp:ListItem Value="1">远程图片</asp:ListItem></asp:RadioButtonList></td></tr>
			<tr><td align="right">图片地址：</td>
				<td><asp:TextBox ID="txtSrc" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right">排序：</td>
				<td><asp:TextBox ID="txtOrderID" runat="server" Width="60"></asp:TextBox></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='System_Link_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
