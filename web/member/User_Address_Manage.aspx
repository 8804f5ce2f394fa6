<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_Address_Manage" Title="收货地址" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>收货地址</h3>
	<p><a href="User_Address_Operate.aspx">新增收货地址</a>　<asp:Button ID="BtnDelete2" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" /></p>
	<table border="1" cellspacing="0">
		<tr><th>选择</th><th>收货人</th><th>地址</th><th>邮编</th><th>电话</th><th>手机</th><th>默认</th><th>操作</th></tr>
		<asp:Repeater ID="rpAddressList" runat="server">
			<ItemTemplate>
				<tr>
					<td><asp:CheckBox ID="chkChoose" runat="server" /><asp:HiddenField ID="CheckBoxID" runat="server" Value='<%# Eval("ID") %>' /></td>
					<td><%# Eval("Name") %></td><td><%# Eval("Address") %></td><td><%# Eval("PostCode") %></td><td><%# Eval("Tel") %></td><td><%# Eval("Moblie") %></td><td><%# Eval("Default") %></td>
					<td><a href="User_Address_Operate.aspx?id=<%# Eval("ID") %>">修改</a> <a href="<%# Eval("DelLinkUrl") %>" onclick="return confirm('确定删除吗？')">删除</a></td>
				</tr>
			</ItemTemplate>
		</asp:Repeater>
	</table>
	<asp:Button ID="BtnDelete" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" />
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblDelete" runat="server" Text="确定删除选中的记录吗" Visible="false"></asp:Label>
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
</asp:Content>
