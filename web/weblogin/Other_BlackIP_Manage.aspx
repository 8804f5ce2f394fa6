<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Other_BlackIP_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>IP黑名单</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div style="padding:4px">
			<asp:Label ID="lblTitle" runat="server" Text="用户名："></asp:Label><asp:TextBox ID="txtUserName" runat="server" Width="90"></asp:TextBox>
			<asp:Label ID="lblDate" runat="server" Text="开始时间："></asp:Label><asp:TextBox ID="txtStartDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtStartDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式如 2024-01-01" Display="Dynamic"></cc2:RegularExpressionValidator>
			至<asp:TextBox ID="txtEndDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEndDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式如 2024-01-01" Display="Dynamic"></cc2:RegularExpressionValidator>
			<asp:Label ID="lblEndDate" runat="server" Text="结束时间："></asp:Label><asp:TextBox ID="txtStartDate2" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtStartDate2" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式如 2024-01-01" Display="Dynamic"></cc2:RegularExpressionValidator>
			至<asp:TextBox ID="txtEndDate2" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="txtEndDate2" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式如 2024-01-01" Display="Dynamic"></cc2:RegularExpressionValidator>
			<asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
		</div>
		<div style="padding:4px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有记录">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Start" HeaderText="起始IP" />
				<asp:BoundField DataField="End" HeaderText="结束IP" />
				<asp:BoundField DataField="StartTime" HeaderText="开始时间" />
				<asp:BoundField DataField="EndTime" HeaderText="结束时间" />
				<asp:BoundField DataField="Content" HeaderText="提示内容" />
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
