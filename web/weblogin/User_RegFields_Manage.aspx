<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_RegFields_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>注册字段管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDelStatus" runat="server" Text="删除" OnClick="btnDelStatus_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnShow" runat="server" Text="显示/隐藏" OnClick="btnShow_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnUp" runat="server" Text="上移" OnClick="btnUp_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDown" runat="server" Text="下移" OnClick="btnDown_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有注册字段">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input id="CheckBoxID" runat="server" type="checkbox" value='<%# Eval("ID") %>' onclick="SetCheckedIDS()" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="FieldName" HeaderText="字段名称" />
				<asp:BoundField DataField="keyword" HeaderText="关键字" />
				<asp:TemplateField HeaderText="类型"><ItemTemplate><%# CheckInputType(Eval("InputType").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="必填"><ItemTemplate><%# CheckIsNeed(Eval("IsNeed").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="显示"><ItemTemplate><%# CheckIsShow(Eval("IsShow").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="OrderID" HeaderText="序号" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
