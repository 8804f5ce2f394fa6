<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Lable_Category_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>标签分类管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加分类" OnClick="btnAdd_Click" CausesValidation="false" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" CausesValidation="false" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" CausesValidation="false" OnClientClick="return CheckSelect();" />
			<a href="Template_Lable_Manage.aspx">返回标签列表</a>
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有分类">
			<Columns>
				<asp:TemplateField HeaderText="选择">
					<ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("Name") %>' /></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="分类名" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="AddField" runat="server" Visible="false" style="padding:6px">
			分类名 <asp:TextBox ID="txtName" runat="server" />
			<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" Display="Dynamic" ForeColor="Red" Text="请输入分类名" />
			<asp:Button ID="btnAddSubmit" runat="server" Text="添加" OnClick="btnAddSubmit_Click" />
			<asp:Button ID="btnEditSubmit" runat="server" Text="保存" OnClick="btnEditSubmit_Click" />
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
