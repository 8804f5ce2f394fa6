<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="BrineRio.Admin.Order_Order_Printe_Template" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>订单打印模板</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<h3><asp:Label ID="lblAdd" runat="server" Text="订单打印模板" /></h3>
		<p>可用标签：{$OrderNumber} {$UserName} {$StatusName} {$ReceiveName} {$ReceiveTel} {$ReceiveMobile} {$ReceivePostCode} {$ReceiveAddress} {$Building}
			{$PackageName} {$GreetingName} {$ProductCnt} {$NewProductPrice} {$InvoicePrice} {$Fee} {$PaymentPrice} {$ProductPackagePrice} {$GreetingCardPrice} {$Price}
			{$Remark} {$AdminRemark} {$PrintTime} {$PrintMan}；商品循环 {$OrderLoop}…{$End OrderLoop}，其中 {$Number} {$OrderName} {$PropertysText} {$OrderPrice} {$Count} {$AllPrice} {$tmp}</p>
		<asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="20" Columns="110" />
		<p><asp:Button ID="btnAdd" runat="server" Text="保存模板" OnClick="btnAdd_Click" /></p>
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
