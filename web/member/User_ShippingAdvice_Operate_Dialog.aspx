<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.NewMember.User_ShippingAdvice_Operate_Dialog" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>发货单</title>
	<style type="text/css">body { font-size: 12px; } td { padding: 3px; }</style>
</head>
<body>
	<h3>发货单</h3>
	<table>
		<tr><td>订单号：</td><td><asp:Label ID="lblOrderNumber" runat="server"></asp:Label></td></tr>
		<tr><td>收货人：</td><td><asp:Label ID="lblTrueName" runat="server"></asp:Label></td></tr>
		<tr><td>快递公司：</td><td><asp:Label ID="lblExpressCompany" runat="server"></asp:Label></td></tr>
		<tr><td>快递单号：</td><td><asp:Label ID="lblExpressNumber" runat="server"></asp:Label></td></tr>
		<tr><td>发货日期：</td><td><asp:Label ID="lblSendDate" runat="server"></asp:Label></td></tr>
		<tr><td>备注：</td><td><asp:Label ID="lblRemark" runat="server"></asp:Label></td></tr>
	</table>
	<p><a href="javascript:window.close()">关闭</a></p>
</body>
</html>
