<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_NeedProductReview_Manage" Title="待评价商品" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>待评价商品</h3>
	<table border="1" cellspacing="0">
		<tr><th>商品</th><th>会员价</th><th>评论数</th><th>操作</th></tr>
		<asp:Repeater ID="rpProductReviewList" runat="server">
			<ItemTemplate>
				<tr>
					<td><a href="../product.aspx?id=<%# Eval("ID") %>"><%# Eval("Name") %></a></td><td><%# Eval("MemberPrice") %></td><td><%# Eval("ReviewCount") %></td>
					<td><a href="../productreview.aspx?id=<%# Eval("ID") %>">发表评论</a></td>
				</tr>
			</ItemTemplate>
		</asp:Repeater>
	</table>
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
</asp:Content>
