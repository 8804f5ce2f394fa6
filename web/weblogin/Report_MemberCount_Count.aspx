<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Report_MemberCount_Count" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>会员数量统计</title>
	<script type="text/javascript">
		// 导出前把统计表的内容放进 hfTableContent
		function GetContent() { document.getElementById("hfTableContent").value = document.getElementById("middle").innerHTML; }
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:Label ID="lblAdd" runat="server" Text="统计报表 > "></asp:Label><asp:Label ID="lblReport" runat="server" Text="会员地区分布"></asp:Label>
		<div id="search" runat="server">
			<table cellpadding="4">
				<tr><td><asp:Label ID="lblUserGroup" runat="server" Text="会员组："></asp:Label></td><td><asp:DropDownList ID="ddlUserGroup" runat="server"></asp:DropDownList></td>
					<td><asp:Label ID="lblUserSex" runat="server" Text="性别："></asp:Label></td><td><asp:DropDownList ID="ddlUserSex" runat="server"></asp:DropDownList></td></tr>
				<tr id="Tr2" runat="server"><td><asp:Label ID="Label2" runat="server" Text="注册日期："></asp:Label></td>
					<td colspan="3"><asp:TextBox ID="txtStartDate" runat="server" Width="80"></asp:TextBox>
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtStartDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式如 2024-01-01" Display="Dynamic"></cc2:RegularExpressionValidator>
						至<asp:TextBox ID="txtEndDate" runat="server" Width="80"></asp:TextBox>
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEndDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式如 2024-01-01" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
				<tr><td></td><td colspan="3"><asp:Button ID="btnConfirm" runat="server" Text="统计" OnClick="btnConfirm_Click" />
					<asp:Button ID="btnCountSummary" runat="server" Text="会员购买统计" OnClick="btnCountSummary_Click" CausesValidation="false" /></td></tr>
			</table>
		</div>
		<div id="Result" runat="server" visible="false">
			<asp:Label ID="lblUserGroupIDInfo" runat="server" Text="会员组："></asp:Label><asp:Label ID="lblUserGroupID" runat="server"></asp:Label>
			<asp:Label ID="lblUserSexInfo" runat="server" Text="性别："></asp:Label><asp:Label ID="lblSex" runat="server"></asp:Label>
			<div id="middle1" runat="server">
				<asp:LinkButton ID="btnExPort" runat="server" Text="导出选中" OnClick="btnExPort_Click" OnClientClick="return CheckSelect();" />
				<asp:LinkButton ID="btnReCount" runat="server" Text="重新统计" OnClick="btnReCount_Click" />
			</div>
			<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有记录">
				<Columns>
					<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
					<asp:BoundField DataField="AreaName" HeaderText="地区" />
					<asp:BoundField DataField="TotalCount" HeaderText="会员数" />
					<asp:BoundField DataField="UserPercent" HeaderText="占比" />
				</Columns>
			</cc1:BrineRioGridView>
		</div>
		<div id="middle2" runat="server" visible="false">
			<asp:Button ID="btnExportTrue" runat="server" Text="导出到Excel" OnClick="btnExportTrue_Click" OnClientClick="GetContent();" />
		</div>
		<div id="middle" runat="server" visible="false">
			<cc1:BrineRioGridView ID="BrineRioGridView1" runat="server" AllowPaging="false">
				<Columns>
					<asp:BoundField DataField="AreaName" HeaderText="地区" />
					<asp:BoundField DataField="TotalCount" HeaderText="会员数" />
					<asp:BoundField DataField="UserPercent" HeaderText="占比" />
				</Columns>
			</cc1:BrineRioGridView>
		</div>
		<div id="bottom" runat="server" visible="false">
			<asp:Label ID="lblTotalCountInfo" runat="server" Text="会员总数："></asp:Label><asp:Label ID="lblTotalCount" runat="server"></asp:Label>
		</div>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="hfTableContent" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
