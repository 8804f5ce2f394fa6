<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Email_EmailContent_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>邮件内容</title>
	<script type="text/javascript" src="editor/fckeditor.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>邮件内容</b>
		<table cellpadding="4">
			<tr><td align="right">标题：</td>
				<td><asp:TextBox ID="txtTitle" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right">分类：</td>
				<td><asp:DropDownList ID="ddlCategoryId" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right">说明：</td>
				<td><asp:TextBox ID="txtDescription" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right">内容：</td>
				<td><cc1:FCKeditor ID="fckContent" runat="server" Width="560" Height="240"></cc1:FCKeditor></td></tr>
			<tr><td align="right">可用变量：</td>
				<td><asp:Repeater ID="rpVariable" runat="server"><ItemTemplate>{<%# Eval("TableName") %>.<%# Eval("Name") %>} <%# Eval("Descripation") %></ItemTemplate><SeparatorTemplate>；</SeparatorTemplate></asp:Repeater></td></tr>
			<tr><td align="right">启用：</td>
				<td><asp:CheckBox ID="cbIsAct" runat="server" Text="启用" Checked="true" /></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='Email_EmailContent_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
