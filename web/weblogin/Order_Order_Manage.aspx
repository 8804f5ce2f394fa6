<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Manage" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>订单列表</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<table cellpadding="3">
			<tr><td>订单号</td><td><asp:TextBox ID="txtNumber" runat="server" Width="120" /></td>
				<td>会员名</td><td><asp:TextBox ID="txtUserName" runat="server" Width="100" /></td>
				<td>状态</td><td><asp:DropDownList ID="ddlStatusID" runat="server" /></td>
				<td>下单日期</td><td><asp:TextBox ID="txtStart" runat="server" Width="80" /> - <asp:TextBox ID="txtEnd" runat="server" Width="80" /></td></tr>
			<tr><td>金额</td><td><asp:TextBox ID="txtPriceMin" runat="server" Width="50" /> - <asp:TextBox ID="txtPriceMax" runat="server" Width="50" /></td>
				<td>订货人</td><td><asp:TextBox ID="txtSendName" runat="server" Width="100" /></td>
				<td>收货人</td><td><asp:TextBox ID="txtReceiveName" runat="server" Width="100" /></td>
				<td>邮编</td><td><asp:TextBox ID="txtReceivePostCode" runat="server" Width="80" /></td></tr>
			<tr><td>手机</td><td><asp:TextBox ID="txtSendMobile" runat="server" Width="100" /></td>
				<td>电话</td><td><asp:TextBox ID="txtReceiveTel" runat="server" Width="100" /></td>
				<td>邮箱</td><td><asp:TextBox ID="txtSendEmail" runat="server" Width="100" /></td>
				<td>地址</td><td><asp:TextBox ID="txtReceiveAddress" runat="server" Width="160" /></td></tr>
			<tr><td>配送方式</td><td><asp:DropDownList ID="ddlDelivery" runat="server" /></td>
				<td>支付方式</td><td><asp:DropDownList ID="ddlPayment" runat="server" /></td>
				<td colspan="4"><asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></td></tr>
		</table>
		<p><asp:LinkButton ID="btnAdd" runat="server" Text="电话下单" OnClick="btnAdd_Click" /> |
			<asp:LinkButton ID="btnEdit" runat="server" Text="查看" OnClick="btnEdit_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnOutput" runat="server" Text="导出" OnClick="btnOutput_Click" OnClientClick="return CheckSelect()" /> |
			<a href="Order_Order_Merge.aspx">合并订单</a></p>
		<cc1:NewBrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有订单">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("Number") %>' /></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="订单号"><ItemTemplate><a href='Order_Order_View.aspx?id=<%# Eval("Number") %>'><%# Eval("Number") %></a></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="UserName" HeaderText="会员" />
				<asp:BoundField DataField="ReceiveName" HeaderText="收货人" />
				<asp:BoundField DataField="Price" HeaderText="金额" DataFormatString="{0:0.00}" />
				<asp:BoundField DataField="DeliveryName" HeaderText="配送" />
				<asp:BoundField DataField="PaymentName" HeaderText="支付" />
				<asp:BoundField DataField="StatusName" HeaderText="状态" />
				<asp:BoundField DataField="Date" HeaderText="下单时间" />
				<asp:TemplateField HeaderText="打印"><ItemTemplate><a href='Order_Order_Print.aspx?id=<%# Eval("Number") %>' target="_blank">订单</a>
					<a href='Order_Order_Print_Express.aspx?id=<%# Eval("Number") %>' target="_blank">快递单</a></ItemTemplate></asp:TemplateField>
			</Columns>
		</cc1:NewBrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
