<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Tool_PageControlPower_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>控件权限管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<asp:Panel ID="PanelShow" runat="server">
			<table cellpadding="4">
				<tr><td><asp:Label ID="lblRole" runat="server" Text="角色" /></td>
					<td><asp:DropDownList ID="ddlRole" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRole_SelectedIndexChanged" />
						<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="角色" Text="先选角色" /></td></tr>
				<tr><td><asp:Label ID="lblPage" runat="server" Text="页面" /></td>
					<td><asp:DropDownList ID="ddlPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPage_SelectedIndexChanged" />
						<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Header="页面" Text="该角色能打开的页面" /></td></tr>
				<tr><td><asp:Label ID="lblPageControlPower" runat="server" Text="控件" /></td>
					<td><asp:GridView ID="dgPageControlPower" runat="server" AutoGenerateColumns="false" CellPadding="3">
						<Columns>
							<asp:BoundField DataField="ID" HeaderText="编号" />
							<asp:BoundField DataField="ControlName" HeaderText="控件名称" />
							<asp:BoundField DataField="ControlID" HeaderText="控件ID" />
							<asp:TemplateField HeaderText="可用"><ItemTemplate><asp:CheckBox ID="IsEnable" runat="server" Checked='<%# Eval("IsEnable") %>' /></ItemTemplate></asp:TemplateField>
							<asp:TemplateField HeaderText="显示"><ItemTemplate><asp:CheckBox ID="IsVisible" runat="server" Checked='<%# Eval("IsVisible") %>' /></ItemTemplate></asp:TemplateField>
						</Columns>
					</asp:GridView>
						<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="控件" Text="去掉勾选后，该角色的管理员在页面上看不到或不能用这个控件" /></td></tr>
				<tr><td></td><td><asp:Button ID="btnAddSubmit" runat="server" Text="保存" OnClick="btnAddSubmit_Click" /></td></tr>
			</table>
		</asp:Panel>
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
