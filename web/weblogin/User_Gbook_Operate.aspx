<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_Gbook_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>回复留言</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>回复留言</b>
		<table cellpadding="4">
			<tr><td align="right">标题：</td><td><asp:Label ID="lblTitle" runat="server"></asp:Label></td></tr>
			<tr><td align="right">类型：</td><td><asp:Label ID="lblMenuName" runat="server"></asp:Label></td></tr>
			<tr><td align="right">会员：</td><td><asp:Label ID="lblUserName" runat="server"></asp:Label></td></tr>
			<tr><td align="right">时间：</td><td><asp:Label ID="lblDate" runat="server"></asp:Label></td></tr>
			<tr><td align="right">内容：</td><td><asp:Label ID="lblContent" runat="server"></asp:Label></td></tr>
			<tr><td align="right">回复：</td>
				<td><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" Rows="4" Width="400"></asp:TextBox></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="回复" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='User_GBook_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
