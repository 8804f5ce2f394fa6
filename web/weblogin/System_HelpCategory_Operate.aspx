<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_HelpCategory_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>帮助分类</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>帮助分类</b>
		<table cellpadding="4">
			<tr><td align="right">名称：</td>
				<td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">排序：</td>
				<td><asp:TextBox ID="txtOrderID" runat="server" Width="60"></asp:TextBox></td></tr>
			<tr><td align="right">关键字(SEO)：</td>
				<td><asp:TextBox ID="txtSeoKeywords" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right">描述(SEO)：</td>
				<td><asp:TextBox ID="txtSeoDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="50"></asp:TextBox></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='System_HelpCategory_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
