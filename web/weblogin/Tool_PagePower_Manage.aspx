<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Tool_PagePower_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>页面权限管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<asp:Panel ID="PanelShow" runat="server">
			<table id="OperateTable" runat="server" cellpadding="4">
				<tr><td><asp:Label ID="lblRole" runat="server" Text="角色" /></td>
					<td><asp:DropDownList ID="ddlRoleAdd" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRoleAdd_SelectedIndexChanged"><asp:ListItem Value="-1">请选择</asp:ListItem></asp:DropDownList>
						<cc2:CustomValidator ID="cvRoleAdd" runat="server" ControlToValidate="ddlRoleAdd" OnServerValidate="ValidateDropDownList" Text="请选择角色" Display="Dynamic" ForeColor="Red" />
						<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="角色" Text="选择角色后勾选它能打开的页面（模块和页面都要勾选）" /></td></tr>
				<tr><td><asp:Label ID="lblPageAdd" runat="server" Text="页面" /></td>
					<td><asp:Button ID="btnSelectAll" runat="server" Text="全选" OnClick="btnSelectAll_Click" CausesValidation="false" />
						<asp:Button ID="btnSelectNoAll" runat="server" Text="全不选" OnClick="btnSelectNoAll_Click" CausesValidation="false" />
						<asp:Panel ID="pnlPage" runat="server" Visible="false"><asp:CheckBoxList ID="chkPageAdd" runat="server" RepeatColumns="6" /></asp:Panel></td></tr>
				<tr><td></td><td><asp:Button ID="btnAddSubmit" runat="server" Text="保存" OnClick="btnAddSubmit_Click" Enabled="false" />
					<asp:Button ID="btnReset" runat="server" Text="重置" OnClick="btnReset_Click" CausesValidation="false" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
