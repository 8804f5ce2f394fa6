<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Report_Sale_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>销售报表</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:4px">
			年份：<asp:DropDownList ID="DropDownList1" runat="server"></asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="查看" OnClick="btnSearch_Click" />
		</div>
		<%-- 柱状图：open-flash-chart.swf 读取 Report_Sale_Date.aspx 给出的图表数据；没有 Flash 时显示数据连接 --%>
		<object type="application/x-shockwave-flash" data="images/open-flash-chart.swf" width="760" height="360">
			<param name="movie" value="images/open-flash-chart.swf" />
			<param name="flashvars" value="data-file=Report_Sale_Date.aspx%3FYear%3D<%= aaa %>" />
			<a id="chartData" href="Report_Sale_Date.aspx?Year=<%= aaa %>"><%= aaa %> 年各月销售额（图表数据）</a>
		</object>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<cc1:ClientScriptBox ID="ClientScriptBox" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
