<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.TelphoneRecord_TelRecord_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>电话记录</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>电话记录</b>
		<table cellpadding="4">
			<tr><td align="right">主题：</td>
				<td><asp:TextBox ID="txtTelTitle" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right">来电人：</td>
				<td><asp:TextBox ID="txtTelUser" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">电话：</td>
				<td><asp:TextBox ID="txtTelephone" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">内容：</td>
				<td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="5" Columns="50"></asp:TextBox></td></tr>
			<tr><td align="right">接听人：</td>
				<td><asp:TextBox ID="txtListenUser" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">处理状态：</td>
				<td><asp:DropDownList ID="ddlDealStatus" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right">备注：</td>
				<td><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="50"></asp:TextBox></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='TelphoneRecord_TelRecord_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
