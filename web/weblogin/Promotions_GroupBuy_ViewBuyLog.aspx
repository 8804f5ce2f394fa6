<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_GroupBuy_ViewBuyLog" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>参团记录</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:4px">
			团购 <asp:DropDownList ID="ddlGroupID" runat="server" />
			<asp:Button ID="btnSearch" runat="server" Text="查看" OnClick="btnSearch_Click" />
			<a href="Promotions_GroupBuy_Manage.aspx">返回列表</a>
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="还没有人参团">
			<Columns>
				<asp:BoundField DataField="UserName" HeaderText="会员" />
				<asp:BoundField DataField="Count" HeaderText="数量" />
				<asp:BoundField DataField="ReceiveName" HeaderText="收货人" />
				<asp:BoundField DataField="ReceiveAddress" HeaderText="地址" />
				<asp:BoundField DataField="ReceiveMobile" HeaderText="手机" />
				<asp:BoundField DataField="ReceiveDate" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
			</Columns>
		</cc1:BrineRioGridView>
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
