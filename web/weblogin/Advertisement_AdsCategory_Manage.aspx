<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Advertisement_AdsCategory_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>广告分类管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" CausesValidation="false" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" DataKeyNames="ID" EmptyDataText="没有广告分类">
			<Columns>
				<asp:TemplateField HeaderText="选择">
					<ItemTemplate><input type="checkbox" value='<%# Eval("ID") %>' /></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:TemplateField HeaderText="名称">
					<ItemTemplate><%# new string('　', Convert.ToInt32(Eval("level"))) + Server.HtmlEncode(Eval("Name").ToString()) %></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="HeadID" HeaderText="上级编号" />
				<asp:BoundField DataField="Description" HeaderText="说明" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
