<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Add_Cart" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>电话下单：购物车</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="电话下单 第三步：购物车" /></h3>
		<p><asp:Label ID="lblSelectAll" runat="server" Text="选中的商品：" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnClear" runat="server" Text="清空" OnClick="btnClear_Click" /> |
			<asp:LinkButton ID="btnUpdateCart" runat="server" Text="更新数量" OnClick="btnUpdateCart_Click" /> |
			<asp:LinkButton ID="btnAddProduct" runat="server" Text="继续选商品" OnClick="btnAddProduct_Click" /> |
			<asp:LinkButton ID="btnNextPage" runat="server" Text="下一步" OnClick="btnNextPage_Click" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="购物车为空">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" value='<%# Eval("ID") %>' onclick="SetCheckedIDS()" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="商品ID" />
				<asp:BoundField DataField="Number" HeaderText="编号" />
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="CategoryName" HeaderText="分类" />
				<asp:BoundField DataField="MarketPrice" HeaderText="市场价" DataFormatString="{0:0.00}" />
				<asp:BoundField DataField="MemberPrice" HeaderText="单价" DataFormatString="{0:0.00}" />
				<asp:BoundField DataField="Storage" HeaderText="库存" />
				<asp:TemplateField HeaderText="数量"><ItemTemplate><asp:TextBox ID="txtCount" runat="server" Width="40" Text='<%# Eval("Count") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="TotalPrice" HeaderText="小计" DataFormatString="{0:0.00}" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<cc1:ActiveControl ID="ActiveControl" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
