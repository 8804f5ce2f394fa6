<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_UserCardPassword" Title="修改会员卡密码" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>修改会员卡密码</h3>
	<table>
		<tr><td>卡号：</td><td><%= Request.QueryString["id"] %></td></tr>
		<tr><td>旧密码：</td><td><asp:TextBox ID="txtOldPass" runat="server" TextMode="Password"></asp:TextBox>
			<cc2:RequiredFieldValidator ID="rfvOldPass" runat="server" ControlToValidate="txtOldPass" ErrorMessage="请输入旧密码" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
		<tr><td>新密码：</td><td><asp:TextBox ID="txtPass01" runat="server" TextMode="Password"></asp:TextBox>
			<cc2:RequiredFieldValidator ID="rfvPass01" runat="server" ControlToValidate="txtPass01" ErrorMessage="请输入新密码" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
		<tr><td>确认新密码：</td><td><asp:TextBox ID="txtPass02" runat="server" TextMode="Password"></asp:TextBox>
			<cc2:RequiredFieldValidator ID="rfvPass02" runat="server" ControlToValidate="txtPass02" ErrorMessage="请再次输入新密码" Display="Dynamic"></cc2:RequiredFieldValidator>
			<cc2:CompareValidator ID="cpvPass" runat="server" ControlToValidate="txtPass02" ControlToCompare="txtPass01" ErrorMessage="两次输入的密码不一致" Display="Dynamic"></cc2:CompareValidator></td></tr>
		<tr><td></td><td><asp:Button ID="btnChgPsw" runat="server" Text="修改" OnClick="btnChgPsw_Click" /> <asp:Button ID="btnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="btnReturn_Click" /></td></tr>
	</table>
	<asp:Label ID="lblNoCard" runat="server" Text="会员卡不存在" Visible="false"></asp:Label>
	<asp:Label ID="lblPwdPass" runat="server" Text="旧密码不正确" Visible="false"></asp:Label>
</asp:Content>
