<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_UserCard_Manage" Title="会员卡" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>我的会员卡</h3>
	<table>
		<tr><td>卡号：</td><td><asp:Label ID="lblNumber" runat="server"></asp:Label></td></tr>
		<tr><td>余额：</td><td><asp:Label ID="lblCardPrise" runat="server"></asp:Label> 元</td></tr>
		<tr><td>信用额度：</td><td><asp:Label ID="lblCredit" runat="server"></asp:Label></td></tr>
		<tr><td>有效期至：</td><td><asp:Label ID="lblEndDate" runat="server"></asp:Label></td></tr>
		<tr><td></td><td><asp:Button ID="btnChangePassword" runat="server" Text="修改会员卡密码" CausesValidation="false" OnClick="btnChangePassword_Click" />
			<asp:Button ID="btnChangeUserCard" runat="server" Text="绑定会员卡" CausesValidation="false" OnClick="btnChangeUserCard_Click" /></td></tr>
	</table>
	<h4>我的充值卡</h4>
	<p><asp:LinkButton ID="btnAdd" runat="server" CausesValidation="false" OnClick="btnChangePrice_Click">充值到会员卡</asp:LinkButton>
		<asp:Button ID="BtnDelete2" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" /></p>
	<table border="1" cellspacing="0">
		<tr><th>选择</th><th>卡号</th><th>密码</th><th>面值</th><th>有效期至</th><th>状态</th></tr>
		<asp:Repeater ID="rpShopCardList" runat="server">
			<ItemTemplate>
				<tr>
					<td><asp:CheckBox ID="chkChoose" runat="server" /><asp:HiddenField ID="CheckBoxID" runat="server" Value='<%# Eval("ID") %>' /></td>
					<td><%# Eval("Number") %></td><td><%# Eval("Password") %></td><td><%# Eval("Price") %></td><td><%# Eval("EndDate") %></td><td><%# FormatState(Eval("RechargeStatus")) %></td>
				</tr>
			</ItemTemplate>
		</asp:Repeater>
	</table>
	<asp:Repeater ID="Repeater1" runat="server"></asp:Repeater>
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblDelete" runat="server" Text="确定删除选中的充值卡吗" Visible="false"></asp:Label>
	<asp:Label ID="lblUserNoWork" runat="server" Text="您还没有会员卡，请先绑定会员卡" Visible="false"></asp:Label>
	<asp:Label ID="lblCardLock" runat="server" Text="会员卡已被锁定，无法充值" Visible="false"></asp:Label>
	<asp:Label ID="lblCartHave" runat="server" Text="此充值卡已充值过" Visible="false"></asp:Label>
	<asp:Label ID="lblChoice" runat="server" Text="请选择一张充值卡" Visible="false"></asp:Label>
</asp:Content>
