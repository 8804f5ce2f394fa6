<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_ProductReview_Manage" Title="商品评论" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>我的商品评论</h3>
	<table border="1" cellspacing="0">
		<tr><th>商品</th><th>标题</th><th>时间</th><th>审核</th><th>回复</th><th>操作</th></tr>
		<asp:Repeater ID="rpProductReviewList" runat="server">
			<ItemTemplate>
				<tr>
					<td><a href="../product.aspx?id=<%# Eval("ProductID") %>"><%# Eval("ProductName") %></a></td><td><%# Eval("Title") %></td><td><%# Eval("Date") %></td>
					<td><%# Convert.ToString(Eval("IsPass")) == "1" ? "已通过" : "未通过" %></td><td><%# Convert.ToString(Eval("IsRemark")) == "1" ? "已回复" : "未回复" %></td>
					<td><a href="User_ProductReview_View.aspx?id=<%# Eval("ID") %>">查看</a></td>
				</tr>
			</ItemTemplate>
		</asp:Repeater>
	</table>
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblDelete" runat="server" Text="确定删除选中的评论吗" Visible="false"></asp:Label>
</asp:Content>
