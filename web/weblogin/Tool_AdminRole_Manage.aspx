<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Tool_AdminRole_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>管理员角色管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			<asp:Label ID="lblAdminName" runat="server" Text="姓名" /> <asp:TextBox ID="txtTrueName" runat="server" Width="100" />
			<asp:Label ID="lblDept" runat="server" Text="角色" /> <asp:DropDownList ID="ddlRole" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem></asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" CausesValidation="false" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有记录">
			<Columns>
				<asp:BoundField DataField="Name" HeaderText="登录名" />
				<asp:BoundField DataField="TrueName" HeaderText="姓名" />
				<asp:BoundField DataField="RoleName" HeaderText="角色" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="PanelShow" runat="server">
			<table cellpadding="4">
				<tr><td><asp:Label ID="lblOldDept" runat="server" Text="部门" /></td>
					<td><asp:DropDownList ID="ddlDept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDept_SelectedIndexChanged"><asp:ListItem Value="-1">请选择</asp:ListItem></asp:DropDownList>
						<cc2:CustomValidator ID="cvDept" runat="server" ControlToValidate="ddlDept" OnServerValidate="ValidateDropDownList" Text="请选择部门" Display="Dynamic" ForeColor="Red" /></td></tr>
				<tr><td><asp:Label ID="Label3" runat="server" Text="管理员" /></td>
					<td><asp:DropDownList ID="ddlTrueName" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTrueName_SelectedIndexChanged"><asp:ListItem Value="-1">请选择</asp:ListItem></asp:DropDownList>
						<cc2:CustomValidator ID="cvTrueName" runat="server" ControlToValidate="ddlTrueName" OnServerValidate="ValidateDropDownList" Text="请选择管理员" Display="Dynamic" ForeColor="Red" />
						<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="管理员" Text="先选部门，再选管理员" /></td></tr>
				<tr><td><asp:Label ID="Label1" runat="server" Text="角色" /></td>
					<td><asp:CheckBoxList ID="chkRoleList" runat="server" RepeatColumns="5" /></td></tr>
				<tr><td></td><td><asp:Button ID="btnAddSubmit" runat="server" Text="保存" OnClick="btnAddSubmit_Click" />
					<input id="iptReset" runat="server" type="reset" value="重置" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
