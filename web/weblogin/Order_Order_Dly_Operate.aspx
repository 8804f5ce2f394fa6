<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Dly_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>发货地址</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>发货地址</b>
		<table cellpadding="4">
			<tr><td align="right">名称：</td>
				<td><asp:TextBox ID="txtDlyName" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">发货人：</td>
				<td><asp:TextBox ID="txtSendName" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">地址：</td>
				<td><asp:TextBox ID="txtAddress" runat="server" Width="300"></asp:TextBox></td></tr>
			<tr><td align="right">邮编：</td>
				<td><asp:TextBox ID="txtZipCode" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">手机：</td>
				<td><asp:TextBox ID="txtMobile" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">电话：</td>
				<td><asp:TextBox ID="txtPhone" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">备注：</td>
				<td><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="40"></asp:TextBox></td></tr>
			<tr><td align="right">默认：</td>
				<td><asp:CheckBox ID="cbIsDefault" runat="server" Text="设为默认发货地址" /></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='Order_Order_Dly_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
