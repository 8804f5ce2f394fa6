<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_Coupon_View" Title="优惠券" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>优惠券</h3>
	<table>
		<tr><td>名称：</td><td><asp:Label ID="txtName" runat="server"></asp:Label></td></tr>
		<tr><td>面值：</td><td><asp:Label ID="txtMinusPrice" runat="server"></asp:Label> 元</td></tr>
		<tr><td>有效期：</td><td><asp:Label ID="txtDateFormTo" runat="server"></asp:Label></td></tr>
		<tr><td>适用会员：</td><td><asp:Label ID="lstUserGroup" runat="server"></asp:Label></td></tr>
		<tr><td>订单满：</td><td><asp:Label ID="txtNeedPrice" runat="server"></asp:Label> 元可用</td></tr>
		<tr><td>适用商品：</td><td><asp:Label ID="txtProductContext" runat="server"></asp:Label>
			<asp:Repeater ID="lstProduct" runat="server"><ItemTemplate><a href="../product.aspx?id=<%# Eval("ID") %>"><%# Eval("Name") %></a><br /></ItemTemplate></asp:Repeater></td></tr>
		<tr><td></td><td><asp:Button ID="btnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="btnReturn_Click" /></td></tr>
	</table>
	<asp:Label ID="lblParama" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblOnComFirm" runat="server" Text="不限" Visible="false"></asp:Label>
</asp:Content>
