<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_FittingType_Operate" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>配件类型</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加配件类型"></asp:Label><asp:Label ID="lblEdit" runat="server" Text="编辑配件类型" Visible="false"></asp:Label></h3>
		<table cellpadding="4">
			<tr id="hidden" runat="server"><td><asp:Label ID="lblStartDate" runat="server" Text="商品类型"></asp:Label></td>
				<td><asp:DropDownList ID="ddlFittingTypeId" runat="server"></asp:DropDownList>
					<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Text="配件类型所属的商品类型" /></td></tr>
			<tr><td><asp:Label ID="lblTitle" runat="server" Text="名称"></asp:Label></td>
				<td><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入名称"></cc2:RequiredFieldValidator>
					<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="如：电池、内存卡" /></td></tr>
			<tr><td><asp:Label ID="lblIsSingle" runat="server" Text="选择方式"></asp:Label></td>
				<td><asp:RadioButtonList ID="rblIsSingle" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td></td><td><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
				<asp:Button ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" Visible="false" />
				<input id="iptReset" type="reset" value="重置" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
