<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_ChangeCard_Operate" Title="充值卡充值" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>充值卡充值到会员卡</h3>
	<table>
		<tr><td>充值卡号：</td><td><asp:Label ID="lblNumber" runat="server"></asp:Label></td></tr>
		<tr><td>充值卡面值：</td><td><asp:Label ID="lblPriceCardPrice" runat="server"></asp:Label> 元</td></tr>
		<tr><td>会员：</td><td><asp:Label ID="lblUserName" runat="server"></asp:Label></td></tr>
		<tr><td>会员卡号：</td><td><asp:Label ID="lblUserCard" runat="server"></asp:Label></td></tr>
		<tr><td>会员卡余额：</td><td><asp:Label ID="lblCardPrice" runat="server"></asp:Label> 元</td></tr>
		<tr><td>充值卡密码：</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password"></asp:TextBox>
			<cc2:RequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="请输入充值卡密码" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
		<tr><td></td><td><asp:Button ID="btnOK" runat="server" Text="充值" OnClick="btnOK_Click" /> <asp:Button ID="btnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="btnReturn_Click" /></td></tr>
	</table>
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
</asp:Content>
