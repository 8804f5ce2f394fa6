<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.Product_OutStock_List" Title="缺货登记" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>缺货登记</h3>
	<p><asp:Button ID="BtnDelete2" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" /></p>
	<table border="1" cellspacing="0">
		<tr><th>选择</th><th>商品</th><th>数量</th><th>登记时间</th><th>已处理</th><th>处理说明</th></tr>
		<asp:Repeater ID="rpOutStockList" runat="server">
			<ItemTemplate>
				<tr>
					<td><asp:CheckBox ID="chkChoose" runat="server" /><asp:HiddenField ID="CheckBoxID" runat="server" Value='<%# Eval("ID") %>' /></td>
					<td><a href="../product.aspx?id=<%# Eval("ProductID") %>"><%# Eval("ProductName") %></a></td>
					<td><%# Eval("Count") %></td><td><%# Eval("Date") %></td><td><%# Convert.ToString(Eval("IsDeal")) == "1" ? "是" : "否" %></td><td><%# Eval("DealRemark") %></td>
				</tr>
			</ItemTemplate>
		</asp:Repeater>
	</table>
	<asp:Button ID="BtnDelete" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" />
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblDelete" runat="server" Text="确定删除选中的记录吗" Visible="false"></asp:Label>
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
</asp:Content>
