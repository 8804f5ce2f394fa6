<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_ScoreBuyLog_View" Title="积分兑换记录" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>积分兑换记录</h3>
	<table border="1" cellspacing="0">
		<tr><th>编号</th><th>兑换积分</th><th>兑换金额</th></tr>
		<asp:Repeater ID="rpShopCardList" runat="server">
			<ItemTemplate><tr><td><%# Eval("ID") %></td><td><%# Eval("Score") %></td><td><%# Eval("Price") %></td></tr></ItemTemplate>
		</asp:Repeater>
	</table>
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
</asp:Content>
