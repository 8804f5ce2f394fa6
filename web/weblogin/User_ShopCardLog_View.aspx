<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_ShopCardLog_View" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>购物卡记录查看</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<div style="padding:6px;font-weight:bold"><asp:Label ID="lblTitle" runat="server" Text="购物卡使用记录" />
			<asp:Label ID="lblReturn" runat="server"><a href="User_ShopCard_Manage.aspx">返回</a></asp:Label></div>
		<div style="padding:6px"><asp:Label ID="label1" runat="server" Text="卡号：" /><asp:Label ID="lblNumber" runat="server" /></div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有使用记录">
			<Columns>
				<asp:BoundField DataField="OrderNumber" HeaderText="订单号" />
				<asp:BoundField DataField="UserName" HeaderText="会员" />
				<asp:BoundField DataField="Price" HeaderText="金额" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
