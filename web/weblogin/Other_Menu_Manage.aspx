<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Other_Menu_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>菜单</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:4px">
			<asp:Label ID="lblName" runat="server" Text="名称："></asp:Label><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
			<asp:Label ID="lblCategory" runat="server" Text="分类："></asp:Label><asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList>
			<asp:Label ID="lblIsDel" runat="server" Text="可否删除："></asp:Label>
			<asp:DropDownList ID="ddlIsDel" runat="server">
				<asp:ListItem Value="-1" Text="全部"></asp:ListItem>
				<asp:ListItem Value="0" Text="不可删除"></asp:ListItem>
				<asp:ListItem Value="1" Text="可删除"></asp:ListItem>
			</asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
		</div>
		<div style="padding:4px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有记录">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Code" HeaderText="代码" />
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="CategroyName" HeaderText="分类" />
				<asp:BoundField DataField="OrderID" HeaderText="排序" />
				<asp:TemplateField HeaderText="可否删除"><ItemTemplate><%# FormatDelState(Eval("IsDel").ToString()) %></ItemTemplate></asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="PanelShow" runat="server" Visible="false">
			<table cellpadding="4">
				<tr><td align="right"><asp:Label ID="lbl02" runat="server" Text="名称："></asp:Label></td>
					<td><asp:TextBox ID="txtNameAdd" runat="server"></asp:TextBox>
						<cc2:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="txtNameAdd" OnServerValidate="ValidateTextBox" ValidateEmptyText="true" ErrorMessage="请输入名称" ValidationGroup="add" Display="Dynamic"></cc2:CustomValidator></td></tr>
				<tr><td align="right"><asp:Label ID="lbl03" runat="server" Text="代码："></asp:Label></td>
					<td><asp:TextBox ID="txtCodeAdd" runat="server"></asp:TextBox>
						<cc2:CustomValidator ID="CustomValidator2" runat="server" ControlToValidate="txtCodeAdd" OnServerValidate="ValidateTextBox" ValidateEmptyText="true" ErrorMessage="请输入代码" ValidationGroup="add" Display="Dynamic"></cc2:CustomValidator></td></tr>
				<tr><td align="right"><asp:Label ID="lbl04" runat="server" Text="排序："></asp:Label></td>
					<td><cc1:NumberBox ID="txtOrderIDAdd" runat="server"></cc1:NumberBox></td></tr>
				<tr><td align="right"><asp:Label ID="lbl05" runat="server" Text="分类："></asp:Label></td>
					<td><asp:DropDownList ID="ddlCategoryAdd" runat="server"></asp:DropDownList>
						<cc2:CustomValidator ID="CustomValidator3" runat="server" ControlToValidate="ddlCategoryAdd" OnServerValidate="ValidateDropDownList" ErrorMessage="请选择分类" ValidationGroup="add" Display="Dynamic"></cc2:CustomValidator></td></tr>
				<tr><td align="right"><asp:Label ID="lbl06" runat="server" Text="可否删除："></asp:Label></td>
					<td><asp:DropDownList ID="ddlIsDelAdd" runat="server">
						<asp:ListItem Value="1" Text="可删除"></asp:ListItem>
						<asp:ListItem Value="0" Text="不可删除"></asp:ListItem>
					</asp:DropDownList></td></tr>
				<tr><td></td>
					<td><asp:Button ID="btnAddSubmit" runat="server" Text="添加" OnClick="btnAddSubmit_Click" ValidationGroup="add" />
						<asp:Button ID="btnEditSubmit" runat="server" Text="修改" OnClick="btnEditSubmit_Click" ValidationGroup="add" />
						<input type="reset" id="iptReset" runat="server" value="重置" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
