<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Other_BlackIP_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>IP黑名单</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>IP黑名单</b>
		<table cellpadding="4">
			<tr><td align="right">起始IP：</td>
				<td><asp:TextBox ID="txtStart" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">结束IP：</td>
				<td><asp:TextBox ID="txtEnd" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">开始时间：</td>
				<td><asp:TextBox ID="txtStartTime" runat="server"></asp:TextBox> 如 2024-01-01</td></tr>
			<tr><td align="right">结束时间：</td>
				<td><asp:TextBox ID="txtEndTime" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">提示内容：</td>
				<td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="4" Columns="50"></asp:TextBox></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='Other_BlackIP_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
