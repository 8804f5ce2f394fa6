<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Other_MenuCategory_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>菜单分类</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:4px">
			<asp:Label ID="lblCategoryName" runat="server" Text="分类名称："></asp:Label><asp:TextBox ID="txtCategoryName" runat="server"></asp:TextBox>
			<asp:Label ID="lblIsDel" runat="server" Text="可否删除："></asp:Label>
			<asp:DropDownList ID="ddlIsDel" runat="server">
				<asp:ListItem Value="-1" Text="全部"></asp:ListItem>
				<asp:ListItem Value="0" Text="不可删除"></asp:ListItem>
				<asp:ListItem Value="1" Text="可删除"></asp:ListItem>
			</asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
		</div>
		<div style="padding:4px">
			<asp:Label ID="lblSelectAll" runat="server" Text="操作："></asp:Label>
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有记录">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Code" HeaderText="代码" />
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:TemplateField HeaderText="可否删除"><ItemTemplate><%# FormatDelState(Eval("IsDel").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Remark" HeaderText="说明" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="PanelShow" runat="server" Visible="false">
			<table cellpadding="4">
				<tr><td align="right"><asp:Label ID="lbl01" runat="server" Text="代码："></asp:Label></td>
					<td><asp:TextBox ID="txtCodeAdd" runat="server"></asp:TextBox>
						<cc2:RequiredFieldValidator ID="rfvCodeAdd" runat="server" ControlToValidate="txtCodeAdd" ErrorMessage="请输入代码" ValidationGroup="add" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
				<tr><td align="right"><asp:Label ID="lbl02" runat="server" Text="名称："></asp:Label></td>
					<td><asp:TextBox ID="txtNameAdd" runat="server"></asp:TextBox>
						<cc2:RequiredFieldValidator ID="rfvNameAdd" runat="server" ControlToValidate="txtNameAdd" ErrorMessage="请输入名称" ValidationGroup="add" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
				<tr><td align="right"><asp:Label ID="lbl03" runat="server" Text="可否删除："></asp:Label></td>
					<td><asp:DropDownList ID="ddlIsDelAdd" runat="server">
						<asp:ListItem Value="1" Text="可删除"></asp:ListItem>
						<asp:ListItem Value="0" Text="不可删除"></asp:ListItem>
					</asp:DropDownList></td></tr>
				<tr><td align="right"><asp:Label ID="lbl04" runat="server" Text="说明："></asp:Label></td>
					<td><asp:TextBox ID="txtDescAdd" runat="server" TextMode="MultiLine" Rows="3" Columns="40"></asp:TextBox>
						<cc2:RegularExpressionValidator ID="revDescAdd" runat="server" ControlToValidate="txtDescAdd" ValidationExpression="^[\s\S]{0,200}$" ErrorMessage="说明不超过200字" ValidationGroup="add" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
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
