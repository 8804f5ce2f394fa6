<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Edit_Others" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>修改订单：发票和备注</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="修改订单：发票和备注" /></h3>
		<div id="content1" runat="server"><table cellpadding="3">
			<tr><td><asp:Label ID="Label3" runat="server" Text="开发票" /></td><td><asp:CheckBox ID="chkIsInvoice" runat="server" AutoPostBack="true" OnCheckedChanged="chkIsInvoice_CheckedChanged" /></td></tr>
			<tr><td><asp:Label ID="Label1" runat="server" Text="发票类型" /></td><td><asp:TextBox ID="txtInvoiceType" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label8" runat="server" Text="发票税金" /></td><td><cc1:NumberBox ID="txtInvoicePrice" runat="server" Text="0" /></td></tr>
			<tr><td><asp:Label ID="Label2" runat="server" Text="发票抬头" /></td><td><asp:TextBox ID="txtInvoiceHead" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label5" runat="server" Text="管理员备注" /></td><td><asp:TextBox ID="txtAdminRemark" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></td></tr>
		</table></div>
		<p><asp:Button ID="btnPrevPage" runat="server" Text="上一步" OnClick="btnPrevPage_Click" CausesValidation="false" />
			<asp:Button ID="btnNextPage" runat="server" Text="下一步" OnClick="btnNextPage_Click" /></p>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<cc1:ActiveControl ID="ActiveControl" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
