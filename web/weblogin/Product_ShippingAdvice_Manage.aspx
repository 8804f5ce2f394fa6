<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_ShippingAdvice_Manage" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>发货通知</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<p><a href="Product_ShippingAdvice_Operate.aspx">添加发货通知</a></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有发货通知">
			<Columns>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="OrderNumber" HeaderText="订单号" />
				<asp:BoundField DataField="UserName" HeaderText="会员" />
				<asp:BoundField DataField="TrueName" HeaderText="收货人" />
				<asp:BoundField DataField="ExpressCompany" HeaderText="快递公司" />
				<asp:BoundField DataField="ExpressNumber" HeaderText="快递单号" />
				<asp:BoundField DataField="SendDate" HeaderText="发货日期" DataFormatString="{0:yyyy-MM-dd}" />
				<asp:TemplateField><ItemTemplate><a href='Product_ShippingAdvice_Operate.aspx?id=<%# Eval("ID") %>'>编辑</a></ItemTemplate></asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
