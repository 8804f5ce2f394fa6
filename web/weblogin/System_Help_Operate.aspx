<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_Help_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>帮助</title>
	<script type="text/javascript" src="editor/fckeditor.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>帮助</b>
		<table cellpadding="4">
			<tr><td align="right">分类：</td>
				<td><asp:DropDownList ID="ddlCategoryID" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right">标题：</td>
				<td><asp:TextBox ID="txtTitle" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right">排序：</td>
				<td><asp:TextBox ID="txtOrderID" runat="server" Width="60"></asp:TextBox></td></tr>
			<tr><td align="right">内容：</td>
				<td><cc1:FCKeditor ID="fckContent" runat="server" Width="560" Height="240"></cc1:FCKeditor></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='System_Help_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
