<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_UserCard_Payment" Title="会员卡支付" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>会员卡支付</h3>
	<table>
		<tr><td>订单号：</td><td><asp:Label ID="lblOrderNumber" runat="server"></asp:Label></td></tr>
		<tr><td>应付金额：</td><td><asp:Label ID="lblTotalPrice" runat="server"></asp:Label> 元</td></tr>
		<tr><td>会员卡号：</td><td><asp:Label ID="lblUserCard" runat="server"></asp:Label></td></tr>
		<tr><td>会员卡密码：</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password"></asp:TextBox>
			<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtPassword" ErrorMessage="请输入会员卡密码" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
		<tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="确认支付" OnClick="btnSubmit_Click" />
			<asp:Button ID="btnRedirect" runat="server" Text="返回订单" CausesValidation="false" OnClick="btnRedirect_Click" /></td></tr>
	</table>
	<p><a href="<%= strBackUrl %>">查看订单</a></p>
	<asp:Label ID="lblSuccess" runat="server" Text="支付成功" Visible="false"></asp:Label>
	<asp:Label ID="lblNoUser" runat="server" Text="您还没有会员卡" Visible="false"></asp:Label>
	<asp:Label ID="lblMiss" runat="server" Text="会员卡密码不正确" Visible="false"></asp:Label>
	<asp:Label ID="lblCardNoFull" runat="server" Text="会员卡余额不足" Visible="false"></asp:Label>
	<asp:Label ID="lblIsLock" runat="server" Text="会员卡已被锁定" Visible="false"></asp:Label>
</asp:Content>
