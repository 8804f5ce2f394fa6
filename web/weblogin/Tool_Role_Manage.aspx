<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Tool_Role_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>角色管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			角色名称 <asp:TextBox ID="txtRoleName" runat="server" Width="100" />
			删除 <asp:DropDownList ID="ddlIsDel" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">已删除</asp:ListItem></asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" CausesValidation="false" />
		</div>
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" CausesValidation="false" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
			<asp:LinkButton ID="btnDelStatus" runat="server" Text="删除" OnClick="btnDelStatus_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
			<asp:LinkButton ID="btnDel" runat="server" Text="彻底删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有角色">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" value='<%# Eval("ID") %>' onclick="SetCheckedIDS()" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="Name" HeaderText="角色名称" />
				<asp:BoundField DataField="Short" HeaderText="角色代号" />
				<asp:BoundField DataField="Creator" HeaderText="创建人" />
				<asp:TemplateField HeaderText="状态"><ItemTemplate><%# FormatDelState(Eval("IsDel").ToString()) %></ItemTemplate></asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="PanelShow" runat="server" Visible="false">
			<table cellpadding="4">
				<tr><td>角色名称</td><td><asp:TextBox ID="txtNameAdd" runat="server" />
					<asp:CustomValidator ID="cvNameAdd" runat="server" ControlToValidate="txtNameAdd" ValidateEmptyText="true" OnServerValidate="cvNameAdd_ServerValidate" Display="Dynamic" ForeColor="Red" /></td></tr>
				<tr><td>角色代号</td><td><asp:TextBox ID="txtShortAdd" runat="server" />
					<asp:CustomValidator ID="cvShortAdd" runat="server" ControlToValidate="txtShortAdd" ValidateEmptyText="true" OnServerValidate="cvShortAdd_ServerValidate" Display="Dynamic" ForeColor="Red" /></td></tr>
				<tr><td></td><td><asp:Button ID="btnAddSubmit" runat="server" Text="添加" OnClick="btnAddSubmit_Click" />
					<asp:Button ID="btnEditSubmit" runat="server" Text="保存" OnClick="btnEditSubmit_Click" />
					<input type="reset" value="重置" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
