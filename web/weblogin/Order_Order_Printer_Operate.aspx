<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Printer_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>快递单模板</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>快递单模板</b>
		<table cellpadding="4">
			<tr><td align="right">名称：</td>
				<td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">宽：</td>
				<td><asp:TextBox ID="txtWidth" runat="server" Width="60" Text="900"></asp:TextBox> 高：<asp:TextBox ID="txtHeight" runat="server" Width="60" Text="520"></asp:TextBox></td></tr>
			<tr><td align="right">模板内容：</td>
				<td><asp:TextBox ID="txtItemContent" runat="server" TextMode="MultiLine" Rows="8" Columns="70"></asp:TextBox></td></tr>
			<tr><td align="right">启用：</td>
				<td><asp:CheckBox ID="cbIsAct" runat="server" Text="启用" Checked="true" /></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='Order_Order_Printer_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
