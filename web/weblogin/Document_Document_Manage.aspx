<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Document_Document_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>附件管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server" enctype="multipart/form-data">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div style="padding:6px">
			<asp:Label ID="lblName" runat="server" Text="名称" /> <asp:TextBox ID="txtName" runat="server" Width="120" />
			<asp:Label ID="lblCategory" runat="server" Text="分类" /> <asp:DropDownList ID="listCategory" runat="server" />
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" CausesValidation="false" />
		</div>
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" CausesValidation="false" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" CausesValidation="false" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" CausesValidation="false" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" DataKeyNames="ID" EmptyDataText="没有附件">
			<Columns>
				<asp:TemplateField HeaderText="选择">
					<ItemTemplate><input type="checkbox" value='<%# Eval("ID") %>' /></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="CategoryName" HeaderText="分类" />
				<asp:TemplateField HeaderText="文件">
					<ItemTemplate><a href='../<%# Eval("Src") %>' target="_blank"><%# Eval("Src") %></a></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="Description" HeaderText="说明" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="AddField" runat="server" Visible="false">
			<table cellpadding="4">
				<tr>
					<td align="right"><asp:Label ID="lblDocumentCategory" runat="server" Text="分类" /></td>
					<td><asp:DropDownList ID="listDocumentCategory" runat="server" />
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="listDocumentCategory" ErrorMessage="请选择分类" Display="Dynamic" ForeColor="Red" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="lblNameAdd" runat="server" Text="名称" /></td>
					<td><asp:TextBox ID="txtNameAdd" runat="server" MaxLength="100" />
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtNameAdd" ErrorMessage="请输入名称" Display="Dynamic" ForeColor="Red" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="lblSrc" runat="server" Text="文件" /></td>
					<td><asp:FileUpload ID="fileSrc" runat="server" />
						<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="文件" Text="编辑时不选文件则保留原文件" />
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="fileSrc" ErrorMessage="请选择文件" Display="Dynamic" ForeColor="Red" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="lblDescritpion" runat="server" Text="说明" /></td>
					<td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="40" />
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtDescription" ValidationExpression="^[\s\S]{0,200}$" ErrorMessage="说明不能超过200字" Display="Dynamic" ForeColor="Red" /></td>
				</tr>
				<tr>
					<td></td>
					<td><asp:Button ID="btnAddSubmit" runat="server" Text="添加" OnClick="btnAddSubmit_Click" />
						<asp:Button ID="btnEditSubmit" runat="server" Text="保存" OnClick="btnEditSubmit_Click" />
						<input id="iptReset" type="reset" value="重置" runat="server" /></td>
				</tr>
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
