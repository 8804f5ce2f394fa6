<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Email_EmailCategory_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>邮件分类</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>邮件分类</b>
		<table cellpadding="4">
			<tr><td align="right">分类名：</td>
				<td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">说明：</td>
				<td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="50"></asp:TextBox></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='Email_EmailCategory_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
