<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_ShopCard_Manage" Title="购物卡" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>我的购物卡</h3>
	<p><asp:Button ID="BtnDelete2" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" /></p>
	<table border="1" cellspacing="0">
		<tr><th>选择</th><th>卡号</th><th>面值</th><th>余额</th><th>有效期至</th><th>锁定</th><th>操作</th></tr>
		<asp:Repeater ID="rpShopCardList" runat="server">
			<ItemTemplate>
				<tr>
					<td><asp:CheckBox ID="chkChoose" runat="server" /><asp:HiddenField ID="CheckBoxID" runat="server" Value='<%# Eval("ID") %>' /></td>
					<td><%# Eval("Number") %></td><td><%# Eval("Price") %></td><td><%# Eval("CardPrise") %></td><td><%# Eval("EndDate") %></td><td><%# Convert.ToString(Eval("IsLock")) == "1" ? "是" : "否" %></td>
					<td><a href="User_ShopCardLog_View.aspx?Number=<%# Eval("Number") %>">消费记录</a></td>
				</tr>
			</ItemTemplate>
		</asp:Repeater>
	</table>
	<asp:Button ID="BtnDelete" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" />
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblDelete" runat="server" Text="确定删除选中的购物卡吗" Visible="false"></asp:Label>
</asp:Content>
