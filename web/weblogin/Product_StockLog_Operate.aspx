<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_StockLog_Operate" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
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
			<tr id="trSearchProduct" runat="server"><td><asp:Label ID="lblSearchProductName" runat="server" Text="搜索商品"></asp:Label></td>
				<td><asp:TextBox ID="txtSearchProductName" runat="server"></asp:TextBox> <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" CausesValidation="false" /></td></tr>
			<tr id="selProduct" runat="server"><td><asp:Label ID="lblSelectProduct" runat="server" Text="商品"></asp:Label></td>
				<td><asp:DropDownList ID="ddlProductList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="SpecList_Select" CausesValidation="false"></asp:DropDownList>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlProductList" InitialValue="0" Display="Dynamic" ForeColor="Red" ErrorMessage="请选择商品"></cc2:RequiredFieldValidator></td></tr>
			<tr><td><asp:Label ID="Label1" runat="server" Text="货品"></asp:Label></td>
				<td><asp:DropDownList ID="ddlSpecList" runat="server"></asp:DropDownList>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddlSpecList" Display="Dynamic" ForeColor="Red" ErrorMessage="请选择货品"></cc2:RequiredFieldValidator>
					<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="有规格的商品按货品记库存" /></td></tr>
			<tr><td><asp:Label ID="lblIsOut" runat="server" Text="类型"></asp:Label></td>
				<td><asp:DropDownList ID="ddlIsOut" runat="server"></asp:DropDownList>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddlIsOut" Display="Dynamic" ForeColor="Red" ErrorMessage="请选择类型"></cc2:RequiredFieldValidator></td></tr>
			<tr><td><asp:Label ID="lblCount" runat="server" Text="数量"></asp:Label></td>
				<td><asp:TextBox ID="txtCount" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtCount" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入数量"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtCount" ValidationExpression="^[1-9]\d*$" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入正整数"></cc2:RegularExpressionValidator></td></tr>
			<tr><td></td><td><asp:Button ID="btnAdd" runat="server" Text="确定" OnClick="btnAdd_Click" />
				<input id="iptReset" type="reset" value="重置" />
				<input id="Button1" type="button" runat="server" value="返回" onclick="location.href='Product_StockLog_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
