<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_GroupBuy_Detail" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>团购订单</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:4px">
			团购 <asp:DropDownList ID="ddlGroupID" runat="server" />
			<asp:Button ID="btnSearch" runat="server" Text="查看" OnClick="btnSearch_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="查看订单" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除订单" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnOutput" runat="server" Text="导出" OnClick="btnOutput_Click" OnClientClick="return CheckSelect();" />
			<a href="Promotions_GroupBuy_Manage.aspx">返回列表</a>
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有订单">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("Number") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Number" HeaderText="订单号" />
				<asp:BoundField DataField="UserName" HeaderText="会员" />
				<asp:BoundField DataField="ReceiveName" HeaderText="收货人" />
				<asp:BoundField DataField="Price" HeaderText="金额" />
				<asp:BoundField DataField="StateName" HeaderText="状态" />
				<asp:BoundField DataField="DelivertyName" HeaderText="配送" />
				<asp:BoundField DataField="Date" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
