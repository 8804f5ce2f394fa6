<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Tool_AdminLog_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>操作日志管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div style="padding:6px">
			<asp:Label ID="lblAdmin" runat="server" Text="管理员" /> <asp:TextBox ID="txtAdminName" runat="server" Width="100" />
			<asp:Label ID="lblIp" runat="server" Text="IP" /> <asp:TextBox ID="txtIp" runat="server" Width="100" />
			<asp:Label ID="lblType" runat="server" Text="日期" /> <asp:TextBox ID="txtStartDate" runat="server" Width="80" />
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtStartDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" Text="日期格式如2024-01-01" Display="Dynamic" ForeColor="Red" ValidationGroup="search" />
			- <asp:TextBox ID="txtEndDate" runat="server" Width="80" />
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEndDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" Text="日期格式如2024-01-01" Display="Dynamic" ForeColor="Red" ValidationGroup="search" />
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" ValidationGroup="search" />
		</div>
		<div style="padding:6px">
			<asp:CheckBox ID="cbDelByTime_disable" runat="server" Text="按日期删除" AutoPostBack="true" OnCheckedChanged="cbDelByTime_disable_CheckedChanged" />
			<asp:Panel ID="PanelDate" runat="server" Visible="false" style="display:inline">
				<asp:TextBox ID="txtDelStartDate" runat="server" Width="80" />
				<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtDelStartDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" Text="日期格式不对" Display="Dynamic" ForeColor="Red" ValidationGroup="del" />
				<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtDelStartDate" Text="必须输入" Display="Dynamic" ForeColor="Red" ValidationGroup="del" />
				<asp:Label ID="lblLine" runat="server" Text="-" />
				<asp:TextBox ID="txtDelEndDate" runat="server" Width="80" />
				<cc2:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="txtDelEndDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" Text="日期格式不对" Display="Dynamic" ForeColor="Red" ValidationGroup="del" />
				<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtDelEndDate" Text="必须输入" Display="Dynamic" ForeColor="Red" ValidationGroup="del" />
			</asp:Panel>
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" ValidationGroup="del" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有日志">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" value='<%# Eval("id") %>' onclick="SetCheckedIDS()" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="name" HeaderText="管理员" />
				<asp:BoundField DataField="Type" HeaderText="类型" />
				<asp:BoundField DataField="Record" HeaderText="内容" />
				<asp:BoundField DataField="Page" HeaderText="页面" />
				<asp:BoundField DataField="Ip" HeaderText="IP" />
				<asp:BoundField DataField="date" HeaderText="时间" />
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
