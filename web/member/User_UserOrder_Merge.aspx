<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.Member.User_UserOrder_Merge" Title="合并订单" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>合并订单</h3>
	<table>
		<tr><td><asp:Label ID="lblToOrder" runat="server" Text="主订单号："></asp:Label></td>
			<td><asp:TextBox ID="txtToOrder" runat="server"></asp:TextBox>
				<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtToOrder" ErrorMessage="请填写主订单号" Display="Dynamic"></cc2:RequiredFieldValidator>
				<asp:DropDownList ID="ddlToOrder" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlToOrder_SelectedIndexChanged"></asp:DropDownList></td></tr>
		<tr><td><asp:Label ID="lblFromOrder" runat="server" Text="从订单号："></asp:Label></td>
			<td><asp:TextBox ID="txtFromOrder" runat="server"></asp:TextBox>
				<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtFromOrder" ErrorMessage="请填写从订单号" Display="Dynamic"></cc2:RequiredFieldValidator>
				<asp:DropDownList ID="ddlFromOrder" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlFromOrder_SelectedIndexChanged"></asp:DropDownList></td></tr>
		<tr><td></td><td><asp:Button ID="btnMerge" runat="server" Text="合并" OnClick="btnMerge_Click" /></td></tr>
	</table>
	<asp:Label ID="lblShowHelp" runat="server" Text="只有未付款的订单可以合并：从订单的商品并入主订单，从订单随后删除。"></asp:Label><br />
	<asp:Label ID="lblShowResult" runat="server" ForeColor="Red"></asp:Label>
</asp:Content>
