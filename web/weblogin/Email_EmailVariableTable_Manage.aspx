<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Email_EmailVariableTable_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>邮件变量表</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:4px">
			<asp:Label ID="lblAdminName" runat="server" Text="表名："></asp:Label><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
			<asp:Label ID="Label1" runat="server" Text="可否删除："></asp:Label><asp:DropDownList ID="ddlCanDel" runat="server">
				<asp:ListItem Value="-1">全部</asp:ListItem>
				<asp:ListItem Value="0">不可删除</asp:ListItem>
				<asp:ListItem Value="1">可删除</asp:ListItem>
			</asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" CausesValidation="false" />
			&nbsp;&nbsp;<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" CausesValidation="false" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有记录">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" name="CheckBoxID" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="表名" />
				<asp:BoundField DataField="Description" HeaderText="说明" />
				<asp:BoundField DataField="OrderID" HeaderText="排序" />
				<asp:TemplateField HeaderText="可否删除"><ItemTemplate><%# FormatCanDel(Eval("CanDel").ToString()) %></ItemTemplate></asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="PanelShow" runat="server" Visible="false">
			<table cellpadding="4">
				<tr><td align="right"><asp:Label ID="lblName" runat="server" Text="表名："></asp:Label></td>
					<td><asp:TextBox ID="txtNameAdd" runat="server"></asp:TextBox>
						<cc2:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtNameAdd" ErrorMessage="请输入表名" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
				<tr><td align="right"><asp:Label ID="lblTrueName" runat="server" Text="说明："></asp:Label></td>
					<td><asp:TextBox ID="txtDescriptionAdd" runat="server"></asp:TextBox></td></tr>
				<tr><td align="right"><asp:Label ID="lblTel" runat="server" Text="排序："></asp:Label></td>
					<td><cc1:NumberBox ID="txtOrderIDAdd" runat="server" Text="0"></cc1:NumberBox></td></tr>
				<tr><td align="right"><asp:Label ID="lblIsLockAdd" runat="server" Text="可否删除："></asp:Label></td>
					<td><asp:DropDownList ID="ddlCanDelAdd" runat="server">
						<asp:ListItem Value="1">可删除</asp:ListItem>
						<asp:ListItem Value="0">不可删除</asp:ListItem>
					</asp:DropDownList></td></tr>
				<tr><td></td>
					<td><asp:Button ID="btnAddSubmit" runat="server" Text="添加" OnClick="btnAddSubmit_Click" />
						<asp:Button ID="btnEditSubmit" runat="server" Text="修改" OnClick="btnEditSubmit_Click" />
						<input id="iptReset" runat="server" type="reset" value="重置" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
