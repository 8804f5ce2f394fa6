<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Email_EmailGroupUser_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>邮件组成员</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>邮件组成员</b>
		<table cellpadding="4">
			<tr><td align="right">邮件组：</td>
				<td><asp:Label ID="lblGroup" runat="server"></asp:Label></td></tr>
			<tr><td align="right">会员：</td>
				<td><asp:CheckBoxList ID="cblUser" runat="server" RepeatColumns="5"></asp:CheckBoxList></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='Email_EmailGroup_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
