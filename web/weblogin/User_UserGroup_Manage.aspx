<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_UserGroup_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>会员组管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有会员组">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="radio" name="CheckBoxID" value='<%# Eval("ID") %>' onclick="SetCheckedIDS()" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="Discount" HeaderText="折扣(%)" />
				<asp:BoundField DataField="NewValue" HeaderText="消费金额" />
				<asp:TemplateField HeaderText="默认"><ItemTemplate><%# FormatDefaultState(Eval("IsDefault").ToString()) %></ItemTemplate></asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
