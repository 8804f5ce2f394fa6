<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Report_Member_Count" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>会员统计</title>
	<script type="text/javascript">
		// 导出前把统计表的内容放进 hfTableContent
		function GetContent() { document.getElementById("hfTableContent").value = document.getElementById("report").innerHTML; }
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:Label ID="lblAdd" runat="server" Text="统计报表 > 会员统计"></asp:Label>
		<asp:Button ID="btnExportExcel" runat="server" Text="导出到Excel" OnClick="btnExportExcel_Click" OnClientClick="GetContent();" />
		<div id="report">
		<table cellpadding="4" border="1" style="border-collapse:collapse">
			<tr><th colspan="4"><asp:Label ID="lblHead" runat="server" Text="会员购买率"></asp:Label></th></tr>
			<tr><td colspan="4"><asp:Label ID="lblBuyRate" runat="server" Text="会员购买率 = 有订单的会员数 / 会员总数"></asp:Label></td></tr>
			<tr><td><asp:Label ID="lblTotalMemberInfo" runat="server" Text="会员总数"></asp:Label></td>
				<td><asp:Label ID="lblOrderMemberInfo" runat="server" Text="有订单的会员数"></asp:Label></td>
				<td><asp:Label ID="lblTotalOrderInfo" runat="server" Text="会员订单总数"></asp:Label></td>
				<td><asp:Label ID="lblMemberBuyRateInfo" runat="server" Text="会员购买率"></asp:Label></td></tr>
			<tr><td><asp:Label ID="lblTotalMember" runat="server"></asp:Label></td>
				<td><asp:Label ID="lblOrderMember" runat="server"></asp:Label></td>
				<td><asp:Label ID="lblTotalOrder" runat="server"></asp:Label></td>
				<td><asp:Label ID="lblMemberBuyRate" runat="server"></asp:Label></td></tr>
			<tr><th colspan="4"><asp:Label ID="lblMoneyRateInfos" runat="server" Text="每会员平均"></asp:Label></th></tr>
			<tr><td><asp:Label ID="lblTotalMoneyInfo" runat="server" Text="会员购物总额"></asp:Label></td>
				<td><asp:Label ID="lblOrderRateInfo" runat="server" Text="每会员订单数"></asp:Label></td>
				<td colspan="2"><asp:Label ID="lblMoneyRateInfo" runat="server" Text="每会员购物额"></asp:Label></td></tr>
			<tr><td><asp:Label ID="lblTotalMoney" runat="server"></asp:Label></td>
				<td><asp:Label ID="lblOrderRate" runat="server"></asp:Label></td>
				<td colspan="2"><asp:Label ID="lblMoneyRate" runat="server"></asp:Label></td></tr>
			<tr><th colspan="4"><asp:Label ID="lblNonRate" runat="server" Text="非会员"></asp:Label></th></tr>
			<tr><td><asp:Label ID="lblNonMemberInfo" runat="server" Text="非会员购物总额"></asp:Label></td>
				<td><asp:Label ID="lblNonOrderInfo" runat="server" Text="非会员订单数"></asp:Label></td>
				<td colspan="2"><asp:Label ID="lblNonMoneyRateInfo" runat="server" Text="每单购物额"></asp:Label></td></tr>
			<tr><td><asp:Label ID="lblNonMember" runat="server"></asp:Label></td>
				<td><asp:Label ID="lblNonOrder" runat="server"></asp:Label></td>
				<td colspan="2"><asp:Label ID="lblNonMoneyRate" runat="server"></asp:Label></td></tr>
			<tr><th colspan="4"><asp:Label ID="Label1" runat="server" Text="会员与非会员"></asp:Label></th></tr>
			<tr><td><asp:Label ID="lblTotalOrderAll" runat="server" Text="订单总数"></asp:Label></td>
				<td><asp:Label ID="lblMerberOrderPercent" runat="server" Text="会员订单占比"></asp:Label></td>
				<td colspan="2"><asp:Label ID="Label3" runat="server" Text="非会员订单占比"></asp:Label></td></tr>
			<tr><td><asp:Label ID="lblTotalOrders" runat="server"></asp:Label></td>
				<td><asp:Label ID="lblMemberPercent" runat="server"></asp:Label></td>
				<td colspan="2"><asp:Label ID="lblNonMemberPercent" runat="server"></asp:Label></td></tr>
			<tr><td>订单总金额</td><td>会员金额占比</td><td colspan="2">非会员金额占比</td></tr>
			<tr><td><asp:Label ID="lblTotalPrice" runat="server"></asp:Label></td>
				<td><asp:Label ID="lblMemberMoneyPercent" runat="server"></asp:Label></td>
				<td colspan="2"><asp:Label ID="lblNonMemberMoneyPercent" runat="server"></asp:Label></td></tr>
			<tr><td colspan="4"><asp:Label ID="lblExportTimeInfo" runat="server" Text="统计时间："></asp:Label><asp:Label ID="lblExprotTime" runat="server"></asp:Label>
				<asp:Label ID="lblUserInfo" runat="server" Text="统计人："></asp:Label><asp:Label ID="lblUser" runat="server"></asp:Label></td></tr>
		</table>
		</div>
		<asp:HiddenField ID="hfTableContent" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
