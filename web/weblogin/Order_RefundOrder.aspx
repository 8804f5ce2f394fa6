<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_RefundOrder" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>退货单</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<p><asp:Label ID="Label1" runat="server" Text="订单号" /> <asp:TextBox ID="txtNumber" runat="server" />
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></p>
		<p><asp:Label ID="lblSelectAll" runat="server" Text="选中的退货单：" />
			<asp:LinkButton ID="btnView" runat="server" Text="查看" OnClick="btnView_Click" OnClientClick="return CheckSelect()" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有退货单">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" value='<%# Eval("Number") + "|" + Eval("RefundNumber") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="RefundNumber" HeaderText="退货单号" />
				<asp:BoundField DataField="Number" HeaderText="订单号" />
				<asp:BoundField DataField="RefundUserName" HeaderText="退货人" />
				<asp:BoundField DataField="TransferOrderNumber" HeaderText="退回快递单号" />
				<asp:BoundField DataField="DelivertyName" HeaderText="配送方式" />
				<asp:BoundField DataField="RefundDescription" HeaderText="原因" />
				<asp:BoundField DataField="CreationDate" HeaderText="退货时间" />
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
