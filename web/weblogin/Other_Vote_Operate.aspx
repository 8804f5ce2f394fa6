<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Other_Vote_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>投票</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>投票</b>
		<table cellpadding="4">
			<tr><td align="right">标题：</td>
				<td><asp:TextBox ID="txtTitle" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right">开始时间：</td>
				<td><asp:TextBox ID="txtStartDate" runat="server"></asp:TextBox> 如 2024-01-01</td></tr>
			<tr><td align="right">结束时间：</td>
				<td><asp:TextBox ID="txtEndDate" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">方式：</td>
				<td><asp:RadioButtonList ID="rblIsRadio" runat="server" RepeatDirection="Horizontal">
					<asp:ListItem Value="1" Text="单选" Selected="True"></asp:ListItem>
					<asp:ListItem Value="0" Text="多选"></asp:ListItem>
				</asp:RadioButtonList></td></tr>
			<tr><td align="right">选项：</td>
				<td><asp:TextBox ID="txtOptions" runat="server" TextMode="MultiLine" Rows="6" Columns="40"></asp:TextBox><br />每行一个选项</td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='Other_Vote_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
