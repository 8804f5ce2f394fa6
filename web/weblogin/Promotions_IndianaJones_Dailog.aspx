<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_IndianaJones_Dailog" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>出价记录</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="出价记录" /> <a href="Promotions_IndianaJones_Manage.aspx" style="font-size:12px">返回列表</a></h3>
		<asp:Panel ID="PanelShow" runat="server">
		<table cellpadding="4">
			<tr><td align="right"><asp:Label ID="Label1" runat="server" Text="名称：" /></td><td><asp:Label ID="lblName" runat="server" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label6" runat="server" Text="开始时间：" /></td><td><asp:Label ID="lblStartDate" runat="server" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label10" runat="server" Text="结束时间：" /></td><td><asp:Label ID="lblEndDate" runat="server" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label2" runat="server" Text="中标会员：" /></td><td><asp:Label ID="lblUserName" runat="server" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label7" runat="server" Text="邮箱：" /></td><td><asp:Label ID="lblEmail" runat="server" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label9" runat="server" Text="出价时间：" /></td><td><asp:Label ID="lblDate" runat="server" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label11" runat="server" Text="中标价：" /></td><td><asp:Label ID="lblPrice" runat="server" /></td></tr>
		</table>
		<asp:Label ID="Label12" runat="server" Text="全部出价" Font-Bold="true" />
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="还没有出价">
			<Columns>
				<asp:BoundField DataField="UserName" HeaderText="会员" />
				<asp:BoundField DataField="Price" HeaderText="出价" />
				<asp:BoundField DataField="Date" HeaderText="时间" DataFormatString="{0:yyyy-MM-dd HH:mm:ss}" />
			</Columns>
		</cc1:BrineRioGridView>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
