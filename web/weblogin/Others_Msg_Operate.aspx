<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Others_Msg_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>站内消息</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>站内消息</b>
		<table cellpadding="4">
			<tr><td align="right">接收会员：</td>
				<td><asp:TextBox ID="txtMsgTo" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">标题：</td>
				<td><asp:TextBox ID="txtTitle" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right">内容：</td>
				<td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="6" Columns="60"></asp:TextBox></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="发送" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='Others_Msg_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
