<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Edit_Product" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>给订单添加商品</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="给订单添加商品" /></h3>
		<table cellpadding="3">
			<tr><td><asp:Label ID="Label1" runat="server" Text="名称" /></td><td><asp:TextBox ID="txtName" runat="server" /></td>
				<td><asp:Label ID="Label2" runat="server" Text="编号" /></td><td><asp:TextBox ID="txtNumber" runat="server" /></td>
				<td><asp:Label ID="Label9" runat="server" Text="价格" /></td><td><asp:TextBox ID="txtPriceMin" runat="server" Width="50" /> - <asp:TextBox ID="txtPriceMax" runat="server" Width="50" /></td></tr>
			<tr><td><asp:Label ID="Label10" runat="server" Text="上架" /></td><td><asp:DropDownList ID="ddlIsOnSale" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></td>
				<td><asp:Label ID="Label11" runat="server" Text="推荐" /></td><td><asp:DropDownList ID="ddlIsRecommond" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></td>
				<td><asp:Label ID="Label3" runat="server" Text="分类" /></td><td><asp:DropDownList ID="ddlCategory" runat="server" />
					<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></td></tr>
		</table>
		<p><asp:Label ID="lblSelectAll" runat="server" Text="选中的商品：" />
			<asp:LinkButton ID="btnAddToCart" runat="server" Text="加入订单" OnClick="btnAddToCart_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnViewCart" runat="server" Text="查看订单商品" OnClick="btnViewCart_Click" /> |
			<asp:LinkButton ID="btnFinishAdd" runat="server" Text="完成" OnClick="btnFinishAdd_Click" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="请搜索商品">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="radio" name="sel" value='<%# Eval("ID") %>' onclick="document.getElementById('CheckedIDS').value=this.value;" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Number" HeaderText="编号" />
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="CategoryName" HeaderText="分类" />
				<asp:BoundField DataField="Price" HeaderText="价格" DataFormatString="{0:0.00}" />
				<asp:BoundField DataField="Store" HeaderText="库存" />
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
