<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_ChangeUserCard_Mange" Title="绑定会员卡" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>绑定会员卡</h3>
	<table>
		<tr><td>卡号：</td><td><asp:TextBox ID="txtNumber" runat="server"></asp:TextBox>
			<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtNumber" ErrorMessage="请输入卡号" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
		<tr><td>密码：</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password"></asp:TextBox>
			<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPassword" ErrorMessage="请输入密码" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
		<tr><td></td><td><asp:Button ID="btnOK" runat="server" Text="绑定" OnClick="btnOK_Click" /> <asp:Button ID="btnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="btnReturn_Click" /></td></tr>
	</table>
	<asp:Label ID="lblUser" runat="server" Text="会员卡密码不正确" Visible="false"></asp:Label>
</asp:Content>
