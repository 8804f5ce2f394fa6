<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_Collect_Manage" Title="我的收藏" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>我的收藏</h3>
	<p><asp:Button ID="BtnDelete2" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" /></p>
	<table border="1" cellspacing="0">
		<tr><th>选择</th><th>图片</th><th>商品</th><th>会员价</th><th>收藏时间</th><th>操作</th></tr>
		<asp:Repeater ID="rpUserCollect" runat="server" OnItemDataBound="rpUserCollect_ItemDataBound">
			<ItemTemplate>
				<tr>
					<td><asp:CheckBox ID="chkChoose" runat="server" /><asp:HiddenField ID="CheckBoxID" runat="server" Value='<%# Eval("ID") %>' /><asp:HiddenField ID="CheckBoxProductID" runat="server" Value='<%# Eval("ProductID") %>' /></td>
					<td><img src="../<%# Eval("Src") %>" width="50" height="50" alt="" /></td>
					<td><a href="../product.aspx?id=<%# Eval("ProductID") %>"><%# Eval("ProductName") %></a></td>
					<td><%# Eval("MemberPrice") %></td><td><%# Eval("Date") %></td>
					<td><asp:HyperLink ID="lnkAddCart" runat="server" NavigateUrl='<%# "../cart.aspx?act=buy&id=" + Eval("ProductID") %>'>放入购物车</asp:HyperLink>
						<asp:Label ID="lblDown" runat="server" Text="已下架" Visible="false"></asp:Label></td>
				</tr>
			</ItemTemplate>
		</asp:Repeater>
	</table>
	<asp:Button ID="BtnDelete" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" />
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblDelete" runat="server" Text="确定删除选中的收藏吗" Visible="false"></asp:Label>
</asp:Content>
