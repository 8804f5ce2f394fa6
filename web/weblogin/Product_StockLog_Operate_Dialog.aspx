<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_StockLog_Operate_Dialog" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>入库/出库</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="入库/出库"></asp:Label></h3>
		<table cellpadding="4">
			<tr><td><asp:Label ID="Label1" runat="server" Text="货品"></asp:Label></td>
				<td><asp:DropDownList ID="ddlSpecList" runat="server"></asp:DropDownList>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddlSpecList" Display="Dynamic" ForeColor="Red" ErrorMessage="请选择货品"></cc2:RequiredFieldValidator></td></tr>
			<tr><td><asp:Label ID="lblIsOut" runat="server" Text="类型"></asp:Label></td>
				<td><asp:DropDownList ID="ddlIsOut" runat="server"><asp:ListItem Value="">--请选择--</asp:ListItem><asp:ListItem Value="0">入库</asp:ListItem><asp:ListItem Value="1">出库</asp:ListItem></asp:DropDownList></td></tr>
			<tr><td><asp:Label ID="lblCount" runat="server" Text="数量"></asp:Label></td>
				<td><asp:TextBox ID="txtCount" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtCount" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入数量"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtCount" ValidationExpression="^\d+$" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入整数"></cc2:RegularExpressionValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtCount" ValidationExpression="^[1-9]\d{0,6}$" Display="Dynamic" ForeColor="Red" ErrorMessage="数量应在 1 到 9999999 之间"></cc2:RegularExpressionValidator></td></tr>
			<tr><td></td><td><asp:Button ID="btnAdd" runat="server" Text="确定" OnClick="btnAdd_Click" /> <input id="iptReset" type="reset" value="重置" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
