<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_Area_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>地区管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<table cellpadding="4">
			<tr>
				<td><asp:ListBox ID="Area_1" runat="server" Rows="12" Width="120" AutoPostBack="true" OnSelectedIndexChanged="Area_1_SelectedIndexChanged"></asp:ListBox></td>
				<td><asp:ListBox ID="Area_2" runat="server" Rows="12" Width="120" AutoPostBack="true" OnSelectedIndexChanged="Area_2_SelectedIndexChanged"></asp:ListBox></td>
				<td><asp:ListBox ID="Area_3" runat="server" Rows="12" Width="120" AutoPostBack="true" OnSelectedIndexChanged="Area_3_SelectedIndexChanged"></asp:ListBox></td>
				<td><asp:ListBox ID="Area_4" runat="server" Rows="12" Width="120" AutoPostBack="true" OnSelectedIndexChanged="Area_4_SelectedIndexChanged"></asp:ListBox></td>
			</tr>
		</table>
		<div style="padding:4px">
			<asp:Button ID="btnEdit" runat="server" Text="修改所选地区" OnClick="btnEdit_Click" Enabled="false" CausesValidation="false" />
			<asp:Button ID="btnDelete" runat="server" Text="删除所选地区" OnClick="btnDelete_Click" Enabled="false" CausesValidation="false" OnClientClick="return confirm('确定删除吗？');" />
			<asp:HiddenField ID="NowLevelID" runat="server" Value="1" />
			<span style="display:none"><asp:Label ID="HeadID" runat="server" Text="0"></asp:Label><asp:Label ID="LevelID" runat="server" Text="1"></asp:Label></span>
		</div>
		<div style="padding:4px">
			<asp:Label ID="lblName" runat="server" Text="地区名称："></asp:Label><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
			<asp:CheckBox ID="IsFirst" runat="server" Text="作为第一级地区" />
			<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" ErrorMessage="请输入地区名称" Display="Dynamic"></cc2:RequiredFieldValidator>
			<asp:Button ID="btnAddSubmit" runat="server" Text="添加到所选地区下" OnClick="btnAddSubmit_Click" />
			<asp:Button ID="btnEditSubmit" runat="server" Text="保存修改" OnClick="btnEditSubmit_Click" Visible="false" />
		</div>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
