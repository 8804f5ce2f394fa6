<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_UserCardLog_View" Title="会员卡消费记录" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>会员卡消费记录</h3>
	<table border="1" cellspacing="0">
		<tr><th>卡号</th><th>订单号</th><th>金额</th></tr>
		<asp:Repeater ID="rpShopCardList" runat="server">
			<ItemTemplate><tr><td><%# Eval("Number") %></td><td><a href="User_UserOrder_Operate.aspx?OrderNumber=<%# Eval("OrderNumber") %>"><%# Eval("OrderNumber") %></a></td><td><%# Eval("Price") %></td></tr></ItemTemplate>
		</asp:Repeater>
	</table>
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
</asp:Content>
