<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_Coupon_Manage" Title="我的优惠券" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3><asp:Label ID="Label1" runat="server" Text="我的优惠券"></asp:Label></h3>
	<p><asp:Label ID="Label2" runat="server" Text="绑定优惠券，"></asp:Label><asp:Label ID="Label3" runat="server" Text="优惠券号："></asp:Label>
		<asp:TextBox ID="txtNumber" runat="server"></asp:TextBox> <asp:Button ID="btnBind" runat="server" Text="绑定" CausesValidation="false" OnClick="btnBind_Click" /></p>
	<p><asp:Button ID="BtnDelete2" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" /></p>
	<table border="1" cellspacing="0">
		<tr><th>选择</th><th>优惠券号</th><th>名称</th><th>面值</th><th>有效期</th><th>状态</th><th>操作</th></tr>
		<asp:Repeater ID="rpShopCardList" runat="server">
			<ItemTemplate>
				<tr>
					<td><asp:CheckBox ID="chkChoose" runat="server" /><asp:HiddenField ID="CheckBoxID" runat="server" Value='<%# Eval("ID") %>' /></td>
					<td><%# Eval("Number") %></td><td><%# Eval("Name") %></td><td><%# Eval("MinusPrice") %></td><td><%# Eval("StartDate") %> - <%# Eval("EndDate") %></td>
					<td><%# FormatIsUsedState(Convert.ToString(Eval("IsUsed"))) %></td><td><a href="User_Coupon_View.aspx?id=<%# Eval("ID") %>">查看</a></td>
				</tr>
			</ItemTemplate>
		</asp:Repeater>
	</table>
	<asp:Button ID="BtnDelete" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" />
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblSuccess" runat="server" Text="绑定成功" Visible="false"></asp:Label>
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblDelete" runat="server" Text="确定删除选中的优惠券吗" Visible="false"></asp:Label>
	<asp:Label ID="lblYouhuiHao" runat="server" Text="请输入优惠券号" Visible="false"></asp:Label>
	<asp:Label ID="lblBind" runat="server" Text="优惠券号无效或已被绑定" Visible="false"></asp:Label>
</asp:Content>
