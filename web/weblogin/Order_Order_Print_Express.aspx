<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Print_Express" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>打印快递单</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="打印快递单" /></h3>
		<asp:Panel ID="OrderPanel" runat="server">
			<table cellpadding="3">
				<tr><td colspan="4"><asp:Label ID="Label41" runat="server" Text="收货信息（可修改后保存）" /></td></tr>
				<tr><td><asp:Label ID="Label42" runat="server" Text="收货人" /></td><td><asp:TextBox ID="txtReceiveName" runat="server" /></td>
					<td><asp:Label ID="Label45" runat="server" Text="邮箱" /></td><td><asp:TextBox ID="txtSendEmail" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label55" runat="server" Text="地址" /></td><td><asp:TextBox ID="txtReceiveAddress" runat="server" Width="260" /></td>
					<td><asp:Label ID="Label58" runat="server" Text="邮编" /></td><td><asp:TextBox ID="txtReceivePostCode" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label44" runat="server" Text="电话" /></td><td><asp:TextBox ID="txtSendTel" runat="server" /></td>
					<td><asp:Label ID="Label48" runat="server" Text="标志建筑" /></td><td><asp:TextBox ID="txtBuilding" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label46" runat="server" Text="手机" /></td><td><asp:TextBox ID="txtSendMobile" runat="server" /></td>
					<td></td><td><asp:Button ID="Button1" runat="server" Text="保存收货信息" OnClick="UpdateOrderInfo" /></td></tr>
				<tr><td colspan="4"><asp:Label ID="Label7" runat="server" Text="订货人" /></td></tr>
				<tr><td><asp:Label ID="Label1" runat="server" Text="手机" /></td><td><asp:Label ID="lbtSendMobile" runat="server" /></td>
					<td><asp:Label ID="Label3" runat="server" Text="邮箱" /></td><td><asp:Label ID="lbtSendEmail" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label8" runat="server" Text="配送方式" /></td><td><asp:Label ID="lblDelivery" runat="server" /></td>
					<td><asp:Label ID="Label13" runat="server" Text="支付方式" /></td><td><asp:Label ID="lblPayment" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label10" runat="server" Text="运费" /></td><td><asp:Label ID="lblFee" runat="server" /></td>
					<td><asp:Label ID="Label9" runat="server" Text="支付手续费" /></td><td><asp:Label ID="lblPaymentPrice" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label35" runat="server" Text="订单备注" /></td><td colspan="3"><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" Rows="2" Columns="50" ReadOnly="true" /></td></tr>
				<tr><td>发货地址</td><td colspan="3"><asp:DropDownList ID="ddlDlyList" runat="server" DataTextField="DlyName" DataValueField="ID" AutoPostBack="true" OnSelectedIndexChanged="ddlDlyList_SelectedIndexChanged" />
					发货人 <asp:Label ID="lblSendName" runat="server" /> 邮编 <asp:Label ID="lblZipCode" runat="server" /> 手机 <asp:Label ID="lblMobile" runat="server" />
					电话 <asp:Label ID="lblPhone" runat="server" /> 地址 <asp:Label ID="lblAddress" runat="server" /></td></tr>
				<tr><td>快递单</td><td colspan="3"><asp:Literal ID="PrintButton" runat="server" /></td></tr>
			</table>
		</asp:Panel>
		<asp:Panel ID="PrintPanel" runat="server" Visible="false">
			<embed src="images/express.swf" type="application/x-shockwave-flash" width="900" height="520" flashvars="<%= Server.HtmlEncode(ItemContent) %>" />
		</asp:Panel>
		<asp:HiddenField ID="hidID" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
