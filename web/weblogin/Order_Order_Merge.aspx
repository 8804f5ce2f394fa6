<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Merge" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>合并订单</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="合并同一会员的未付款订单" /></h3>
		<table cellpadding="4">
			<tr><td><asp:Label ID="lblSearch" runat="server" Text="查找会员" /></td>
				<td><asp:TextBox ID="txtSearchName" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="查找" OnClick="btnSearch_Click" CausesValidation="false" />
					<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Header="查找会员" Text="输入会员名的一部分" /></td></tr>
			<tr><td><asp:Label ID="lblSelectUser" runat="server" Text="会员" /></td>
				<td><asp:DropDownList ID="ddlUserList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUserList_SelectedIndexChanged" CausesValidation="false" />
					<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="会员" Text="选择会员后列出其未付款订单" /></td></tr>
			<tr><td><asp:Label ID="lblToOrder" runat="server" Text="合并到订单" /></td>
				<td><asp:TextBox ID="txtToOrder" runat="server" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtToOrder" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入订单号" />
					<asp:DropDownList ID="ddlToOrder" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlToOrder_SelectedIndexChanged" CausesValidation="false" /></td></tr>
			<tr><td><asp:Label ID="lblFromOrder" runat="server" Text="被合并订单" /></td>
				<td><asp:TextBox ID="txtFromOrder" runat="server" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtFromOrder" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入订单号" />
					<asp:DropDownList ID="ddlFromOrder" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFromOrder_SelectedIndexChanged" CausesValidation="false" /></td></tr>
			<tr><td></td><td><asp:Button ID="btnMerge" runat="server" Text="合并" OnClick="btnMerge_Click" />
				<asp:Label ID="lblShowResult" runat="server" ForeColor="Red" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
