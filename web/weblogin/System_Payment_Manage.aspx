<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_Payment_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>支付方式</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div style="padding:4px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="安装" OnClick="btnAdd_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="设置" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="卸载" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有支付方式">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="radio" name="CheckBoxID" value='<%# Eval("DllName") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="DllName" HeaderText="插件" />
				<asp:BoundField DataField="Description" HeaderText="说明" />
				<asp:BoundField DataField="IsACT" HeaderText="状态" HtmlEncode="false" />
				<asp:BoundField DataField="Version" HeaderText="版本" />
				<asp:BoundField DataField="Author" HeaderText="作者" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
