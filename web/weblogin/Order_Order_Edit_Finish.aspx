<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Edit_Finish" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>修改订单：确认金额</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="修改订单：确认金额" /></h3>
		<div id="content1" runat="server"><table cellpadding="3">
			<tr><td><asp:Label ID="Label2" runat="server" Text="商品金额" /></td><td><asp:Label ID="lblPrice" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label8" runat="server" Text="发票税金" /></td><td><cc1:NumberBox ID="txtInvoicePrice" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label4" runat="server" Text="运费" /></td><td><cc1:NumberBox ID="txtFee" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label5" runat="server" Text="保价费" /></td><td><cc1:NumberBox ID="txtSafePrice" runat="server" /></td></tr>

			<tr><td><asp:Label ID="Label6" runat="server" Text="包装费" /></td><td><cc1:NumberBox ID="txtPackagePrice" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label7" runat="server" Text="贺卡费" /></td><td><cc1:NumberBox ID="txtGettingCardPrice" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label13" runat="server" Text="合计" /></td><td><asp:Label ID="lblTotlePrice" runat="server" /></td></tr>

		</table></div>
		<p><asp:Button ID="btnPrevPage" runat="server" Text="上一步" OnClick="btnPrevPage_Click" />
			<asp:Button ID="btnNextPage" runat="server" Text="保存订单" OnClick="btnNextPage_Click" /></p>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<cc1:ActiveControl ID="ActiveControl" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
