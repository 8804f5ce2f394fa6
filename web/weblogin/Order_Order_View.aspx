<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_View" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>订单详情</title>
	<script type="text/javascript">
	function OnOrderStatusChanged(o) { }
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="订单详情" /></h3>
		<p><asp:Label ID="Label2" runat="server" Text="订单号" /> <asp:Label ID="lblNumber" runat="server" />
			&nbsp; 下单时间 <asp:Label ID="lblOrderCreatedDate" runat="server" />
			&nbsp; <asp:Label ID="Label16" runat="server" Text="来源" /> <asp:Label ID="lblBa" runat="server" /></p>
		<asp:Panel ID="panelOrderStatusView" runat="server">
			<table cellpadding="3">
				<tr><td><asp:Label ID="Label1" runat="server" Text="订单状态" /></td>
					<td><asp:RadioButtonList ID="cblOrderState" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
						<asp:Button ID="btnChangeOrderState" runat="server" Text="修改状态" OnClick="btnChangeOrderState_Click" />
						<asp:Button ID="btnRefundOrder" runat="server" Text="退货" Visible="false" OnClick="btnRefundOrder_Click" /></td></tr>
				<tr><td>快递单号</td><td><asp:TextBox ID="txtTransferOrderNumber" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label3" runat="server" Text="管理员备注" /></td>
					<td><asp:TextBox ID="txtAdminRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="50" />
						<asp:Button ID="btnChangeAdminRemark" runat="server" Text="保存备注" OnClick="btnChangeAdminRemark_Click" /></td></tr>
				<tr><td><asp:Label ID="Label5" runat="server" Text="会员备注" Visible="false" /></td><td><asp:Label ID="txtUserRemark" runat="server" Visible="false" /></td></tr>
				<tr><td><asp:Label ID="Label4" runat="server" Text="发货通知" /></td>
					<td><asp:Label ID="lblShippingAdvice" runat="server" />
						<asp:Button ID="btnAddShippingAdvice" runat="server" Text="添加发货通知" OnClick="btnAddShippingAdvice_Click" /></td></tr>
			</table>
		</asp:Panel>
		<asp:Panel ID="panelInvoiceOrderStatusModify" runat="server" Visible="false">
			<table cellpadding="3">
				<tr><td>发货单号</td><td><asp:Label ID="lblDisplayInvoiceOrderNumber" runat="server" /></td><td>订单号</td><td><asp:Label ID="lblDisplayOrderNumber" runat="server" /></td></tr>
				<tr><td>快递单号</td><td><asp:Label ID="lblDisplayTransferOrderNumber" runat="server" /></td><td>支付方式</td><td><asp:Label ID="lblDisplayPayment" runat="server" /></td></tr>
				<tr><td>会员</td><td><asp:Label ID="lblDisplayUsername" runat="server" /></td><td>收货人</td><td><asp:Label ID="lblDisplayReceiveName" runat="server" /></td></tr>
				<tr><td>地址</td><td><asp:Label ID="lblDisplayReceiveAddress" runat="server" /></td><td>邮编</td><td><asp:Label ID="lblDisplayReceivePostCode" runat="server" /></td></tr>
				<tr><td>电话</td><td><asp:Label ID="lblDisplaySendTel" runat="server" /></td><td>手机</td><td><asp:Label ID="lblDisplaySendMobile" runat="server" /></td></tr>
				<tr><td>配送方式</td><td><asp:Label ID="lblDisplayDelivery" runat="server" /></td><td>运费</td><td><asp:Label ID="lblDisplayFee" runat="server" /></td></tr>
				<tr><td>发货时间</td><td><asp:Label ID="lblDisplayCreationDate" runat="server" /></td><td>状态</td><td><asp:Label ID="lblDisplayStatusID" runat="server" /></td></tr>
			</table>
		</asp:Panel>
		<asp:Panel ID="panelRefundOrderStatusModify" runat="server" Visible="false">
			<table cellpadding="3">
				<tr><td>退货单号</td><td><asp:Label ID="lblDisplayRefundInvoiceOrderNumber" runat="server" /></td><td>订单号</td><td><asp:Label ID="lblDisplayRefundOrderNumber" runat="server" /></td></tr>
				<tr><td>退回快递单号</td><td><asp:Label ID="lblDisplayRefundTransferOrderNumber" runat="server" /></td><td>支付方式</td><td><asp:Label ID="lblDisplayRefundPayment" runat="server" /></td></tr>
				<tr><td>会员</td><td><asp:Label ID="lblDisplayRefundUsername" runat="server" /></td><td>退货人</td><td><asp:Label ID="lblDisplayRefundReceiveName" runat="server" /></td></tr>
				<tr><td>地址</td><td><asp:Label ID="lblDisplayRefundReceiveAddress" runat="server" /></td><td>邮编</td><td><asp:Label ID="lblDisplayRefundReceivePostCode" runat="server" /></td></tr>
				<tr><td>电话</td><td><asp:Label ID="lblDisplayRefundSendTel" runat="server" /></td><td>手机</td><td><asp:Label ID="lblDisplayRefundSendMobile" runat="server" /></td></tr>
				<tr><td>配送方式</td><td><asp:Label ID="lblDisplayRefundDelivery" runat="server" /></td><td>运费</td><td><asp:Label ID="lblDisplayRefundFee" runat="server" /></td></tr>
				<tr><td>退货时间</td><td><asp:Label ID="lblDisplayRefundCreationDate" runat="server" /></td><td>状态</td><td><asp:Label ID="lblDisplayRefundStatusID" runat="server" /></td></tr>
				<tr><td>退货原因</td><td colspan="3"><asp:Label ID="lblDisplayRefundReson" runat="server" /></td></tr>
			</table>
		</asp:Panel>
		<asp:Panel ID="panelReason" runat="server" Visible="false">
			<table cellpadding="3">
				<tr><td>退回快递单号</td><td><asp:TextBox ID="txtTransferBackOrderNumber" runat="server" /></td></tr>
				<tr><td>退货人</td><td><asp:TextBox ID="txtRefundUserName" runat="server" /></td></tr>
				<tr><td>退货原因</td><td><asp:DropDownList ID="ddlReason" runat="server"><asp:ListItem>质量问题</asp:ListItem><asp:ListItem>发错商品</asp:ListItem><asp:ListItem>不想要了</asp:ListItem><asp:ListItem>其他</asp:ListItem></asp:DropDownList></td></tr>
				<tr><td>说明</td><td><asp:TextBox ID="txtRefundDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
				<tr><td></td><td><asp:Button ID="btnRefundOrderSubmit" runat="server" Text="确认退货" OnClick="btnRefundOrderSubmit_Click" /></td></tr>
			</table>
		</asp:Panel>
		<div id="content1" runat="server">
		<p><asp:Label ID="Label6" runat="server" Text="商品" />
			<asp:LinkButton ID="btnChangeProduct" runat="server" Text="添加商品" OnClick="btnChangeProduct_Click" /> |
			<asp:LinkButton ID="btnChangeCart" runat="server" Text="修改商品" OnClick="btnChangeCart_Click" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" AllowPaging="false" EmptyDataText="没有商品">
			<Columns>
				<asp:BoundField DataField="Number" HeaderText="编号" />
				<asp:TemplateField HeaderText="图片"><ItemTemplate><asp:Image ID="productImg" runat="server" Width="40" ImageUrl='<%# Eval("Src") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="OrderPrice" HeaderText="单价" DataFormatString="{0:0.00}" />
				<asp:BoundField DataField="Count" HeaderText="数量" />
				<asp:BoundField DataField="TotalPrice" HeaderText="小计" DataFormatString="{0:0.00}" />
			</Columns>
		</cc1:BrineRioGridView>
		<table cellpadding="3">
			<tr><td><asp:Label ID="Label41" runat="server" Text="收货信息" /></td><td><a href="Order_Order_Edit_RecvInfo.aspx?id=<%= CheckedIDS.Value %>">修改</a></td><td></td><td></td></tr>
			<tr><td><asp:Label ID="Label42" runat="server" Text="收货人" /></td><td><asp:Label ID="lblReceiveName" runat="server" /></td>
				<td><asp:Label ID="Label47" runat="server" Text="称呼" /></td><td><asp:Label ID="lblReceiveSex" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label45" runat="server" Text="邮箱" /></td><td><asp:Label ID="lblSendEmail" runat="server" /></td>
				<td><asp:Label ID="Label58" runat="server" Text="邮编" /></td><td><asp:Label ID="lblReceivePostCode" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label44" runat="server" Text="电话" /></td><td><asp:Label ID="lblSendTel" runat="server" /></td>
				<td><asp:Label ID="Label46" runat="server" Text="手机" /></td><td><asp:Label ID="lblSendMobile" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label55" runat="server" Text="地址" /></td><td colspan="3"><asp:Label ID="lblReceiveArea" runat="server" /> <asp:Label ID="lblReceiveAddress" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label7" runat="server" Text="费用" /></td><td></td><td></td><td></td></tr>
			<tr><td><asp:Label ID="Label8" runat="server" Text="配送方式" /></td><td><asp:Label ID="lblDelivery" runat="server" /></td>
				<td><asp:Label ID="Label13" runat="server" Text="支付方式" /></td><td><asp:Label ID="lblPayment" runat="server" />
					<input type="button" id="btnChangePayMent" runat="server" value="修改" onclick="window.open('Order_Order_Edit_Payment.aspx?OpenerName=Order_Order_View&amp;OrderNumber=' + document.getElementById('CheckedIDS').value, 'pay', 'width=500,height=300')" /></td></tr>
			<tr><td><asp:Label ID="Label10" runat="server" Text="运费" /></td><td><asp:Label ID="lblFee" runat="server" /></td>
				<td><asp:Label ID="Label9" runat="server" Text="支付手续费" /></td><td><asp:Label ID="lblPaymentPrice" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label33" runat="server" Text="保价费" /></td><td><asp:Label ID="lblSafePrice" runat="server" /></td>
				<td><asp:Label ID="Label11" runat="server" Text="积分抵扣" /></td><td><asp:Label ID="lblScoreTradePrice" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label12" runat="server" Text="优惠券抵扣" /></td><td><asp:Label ID="lblCouponTradePrice" runat="server" /></td>
				<td><asp:Label ID="Label37" runat="server" Text="发票" /></td><td><asp:Label ID="lblIsInvoice" runat="server" /></td></tr>
			<tr><td colspan="4"><span id="ShowInvoice" runat="server"><asp:Label ID="Label39" runat="server" Text="发票税金" /> <asp:Label ID="lblInvoicePrice" runat="server" />
				&nbsp; <asp:Label ID="Label61" runat="server" Text="发票抬头" /> <asp:Label ID="lblInvoiceHead" runat="server" /></span></td></tr>
			<tr><td><asp:Label ID="Label14" runat="server" Text="赠送积分" /></td><td><cc1:NumberBox ID="txtScore" runat="server" Width="60" />
					<asp:Button ID="jfButton" runat="server" Text="修改积分" OnClick="btnChangeScore_Click" /></td>
				<td><asp:Label ID="Label15" runat="server" Text="使用积分" /></td><td><asp:Label ID="lblUsedScore" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label29" runat="server" Text="商品金额" /></td><td><asp:Label ID="lblNewProductPrice" runat="server" /></td>
				<td><asp:Label ID="Label31" runat="server" Text="订单金额" /></td><td><asp:Label ID="lblPrice" runat="server" />
					<asp:Button ID="btnChangeOrderPrice" runat="server" Text="修改价格" OnClick="btnChangeOrderPrice_OnClick" />
					<asp:Button ID="btnViewLog" runat="server" Text="改价记录" OnClick="btnViewLog_Click" /></td></tr>
			<tr><td><asp:Label ID="Label35" runat="server" Text="订单备注" /></td><td colspan="3"><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" Rows="2" Columns="50" /></td></tr>
			<tr><td><asp:Label ID="Label28" runat="server" Text="包装贺卡" /></td><td></td><td></td><td></td></tr>
			<tr><td><asp:Label ID="Label18" runat="server" Text="包装" /></td><td><asp:Label ID="lblProductPackage" runat="server" /></td>
				<td><asp:Label ID="Label20" runat="server" Text="包装费" /></td><td><asp:Label ID="lblProductPackagePrice" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label23" runat="server" Text="贺卡" /></td><td><asp:Label ID="lblGreetingCard" runat="server" /></td>
				<td><asp:Label ID="Label25" runat="server" Text="贺卡费" /></td><td><asp:Label ID="lblGreetingCardPrice" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label27" runat="server" Text="贺卡内容" /></td><td colspan="3"><asp:TextBox ID="txtGreetingCardInfomation" runat="server" TextMode="MultiLine" Rows="2" Columns="50" />
				<asp:Button ID="btnUpdateGreetingCardInformation" runat="server" Text="保存贺卡内容" OnClick="btnUpdateGreetingCardInformation_Click" /></td></tr>
		</table>
		</div>
		<asp:Panel ID="panelPrint" runat="server">
			<p><asp:Button ID="btnPrintOrder" runat="server" Text="打印订单" OnClick="btnPrintOrder_Click" />
				<a href="Order_Order_Print_Express.aspx?id=<%= CheckedIDS.Value %>" target="_blank">打印快递单</a>
				<a href="Order_Order_Manage.aspx">返回列表</a></p>
		</asp:Panel>
		<asp:HiddenField ID="HidOldScore" runat="server" />
		<asp:HiddenField ID="HidUserName" runat="server" />
		<asp:HiddenField ID="TheDate" runat="server" />
		<asp:HiddenField ID="TheUnionID" runat="server" />
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="OldOrderStatus" runat="server" />
		<cc1:ActiveControl ID="ActiveControl" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
