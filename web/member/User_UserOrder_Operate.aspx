<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.NewMember.User_UserOrder_Operate" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<meta charset="utf-8" />
	<title>订单详情</title>
	<style type="text/css">body { font-size: 12px; } td, th { padding: 3px; }</style>
</head>
<body>
	<form id="form1" runat="server">
		<div>
			<a href="../index.aspx">商城首页</a> | <a href="index.aspx">会员中心</a> | <a href="User_UserOrder_Manage.aspx">我的订单</a> | <a href="User_UserOrder_Manage.aspx?OrderStatus=0">待付款订单</a> (<%= NonPayCount %>) | <a href="User_Message_Manage.aspx">站内短信</a> (<%= InBox %>)
			&nbsp;
			<asp:DropDownList ID="ddlType" runat="server">
				<asp:ListItem Value="p">商品</asp:ListItem>
				<asp:ListItem Value="a">文章</asp:ListItem>
				<asp:ListItem Value="s">发货单</asp:ListItem>
			</asp:DropDownList>
			<asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
			<asp:ImageButton ID="btnSearch" runat="server" ImageUrl="images/search.gif" AlternateText="搜索" OnClick="btnSearch_Click" />
		</div>
		<h3>订单详情</h3>
		<table>
			<tr><td>订单号：</td><td><asp:Label ID="lblNumber" runat="server"></asp:Label></td><td>下单时间：</td><td><asp:Label ID="lblDate" runat="server"></asp:Label></td></tr>
			<tr><td>订单状态：</td><td><asp:Label ID="lblStatusID" runat="server"></asp:Label></td><td>可得积分：</td><td><asp:Label ID="lblScore" runat="server"></asp:Label></td></tr>
		</table>
		<input type="button" id="btnChangePayMent" runat="server" value="更换支付方式" visible="false" />
		<% if (btnChangePayMent.Visible) { %>
		<a href="User_UserCard_Payment.aspx?number=<%= lblNumber.Text %>">用会员卡支付</a> | <a href="User_ShopCard_Payment.aspx?number=<%= lblNumber.Text %>">用购物卡支付</a>
		<% } %>
		<asp:Button ID="btnViewShippingAdvice" runat="server" Text="查看发货单" CausesValidation="false" />
		<h4>商品</h4>
		<table border="1" cellspacing="0">
			<tr><th>序号</th><th>商品</th><th>单价</th><th>数量</th><th>积分</th></tr>
			<asp:Repeater ID="rpProductList" runat="server">
				<ItemTemplate><tr><td><%# Eval("RowIndex") %></td><td><a href="../product.aspx?id=<%# Eval("ProductID") %>"><%# Eval("Name") %></a></td><td><%# Eval("OrderPrice") %></td><td><%# Eval("Count") %></td><td><%# Eval("Score") %></td></tr></ItemTemplate>
			</asp:Repeater>
		</table>
		<h4>收货人</h4>
		<table>
			<tr><td>收货人：</td><td><asp:Label ID="lblReceiveName" runat="server"></asp:Label> <asp:Label ID="lblReceiveSex" runat="server"></asp:Label></td><td>会员：</td><td><asp:Label ID="lblUserName" runat="server"></asp:Label></td></tr>
			<tr><td>电话：</td><td><asp:Label ID="lblReceiveTel" runat="server"></asp:Label></td><td>手机：</td><td><asp:Label ID="lblReceiveMobile" runat="server"></asp:Label></td></tr>
			<tr><td>电子邮件：</td><td><asp:Label ID="lblUserEmail" runat="server"></asp:Label></td><td>邮编：</td><td><asp:Label ID="lblReceivePostCode" runat="server"></asp:Label></td></tr>
			<tr><td>地址：</td><td><asp:Label ID="lblReceiveAddress" runat="server"></asp:Label></td><td>标志建筑：</td><td><asp:Label ID="lblBuilding" runat="server"></asp:Label></td></tr>
			<tr><td>备注：</td><td colspan="3"><asp:Label ID="lblUserRemarkInfo" runat="server"></asp:Label></td></tr>
		</table>
		<h4>配送与支付</h4>
		<table>
			<tr><td>配送方式：</td><td><asp:Label ID="lblDelivery" runat="server"></asp:Label></td><td>运费：</td><td><asp:Label ID="lblFee" runat="server"></asp:Label></td></tr>
			<tr><td>支付方式：</td><td><asp:Label ID="lblPayment" runat="server"></asp:Label></td><td>包装费：</td><td><asp:Label ID="lblProductPackagePrice2" runat="server"></asp:Label></td></tr>
			<tr><td>开发票：</td><td><asp:Label ID="lblIsInvoice" runat="server"></asp:Label></td><td>发票抬头：</td><td><asp:Label ID="lblInvoiceHead" runat="server"></asp:Label></td></tr>
			<tr><td>商品金额：</td><td><asp:Label ID="lblProductPrice" runat="server"></asp:Label></td><td>优惠券抵扣：</td><td><asp:Label ID="lblCouponTradePrice" runat="server"></asp:Label></td></tr>
			<tr><td>订单金额：</td><td><asp:Label ID="lblPrice" runat="server"></asp:Label></td><td>应付金额：</td><td><asp:Label ID="lblPrice1" runat="server"></asp:Label></td></tr>
		</table>
		<div style="text-align: center"><hr /><%= copyright %></div>
	</form>
	<div id="Pay" runat="server" visible="false"></div>
</body>
</html>
