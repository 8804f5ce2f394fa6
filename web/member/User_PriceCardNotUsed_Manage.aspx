<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_PriceCardNotUsed_Manage" Title="未充值的充值卡" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>未充值的充值卡</h3>
	<p><a href="User_PriceCard_Manage.aspx">已充值</a> | <a href="User_PriceCardNotUsed_Manage.aspx">未充值</a>
		<asp:LinkButton ID="btnAdd" runat="server" CausesValidation="false" OnClick="btnChangePrice_Click">充值到会员卡</asp:LinkButton>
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
	<asp:Button ID="BtnDelete" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" />
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblDelete" runat="server" Text="确定删除选中的充值卡吗" Visible="false"></asp:Label>
	<asp:Label ID="lblUserNoWork" runat="server" Text="您还没有会员卡，请先绑定会员卡" Visible="false"></asp:Label>
	<asp:Label ID="lblCardLock" runat="server" Text="会员卡已被锁定，无法充值" Visible="false"></asp:Label>
	<asp:Label ID="lblCartHave" runat="server" Text="此充值卡已充值过" Visible="false"></asp:Label>
	<asp:Label ID="lblChoice" runat="server" Text="请选择一张充值卡" Visible="false"></asp:Label>
</asp:Content>
