<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Dly_Manage" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>发货地址</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<h3>发货地址</h3>
		<p>选中的记录：
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" /> |
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有发货地址">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="DlyName" HeaderText="名称" />
				<asp:BoundField DataField="SendName" HeaderText="发货人" />
				<asp:BoundField DataField="Address" HeaderText="地址" />
				<asp:BoundField DataField="ZipCode" HeaderText="邮编" />
				<asp:BoundField DataField="Mobile" HeaderText="手机" />
				<asp:BoundField DataField="Phone" HeaderText="电话" />
				<asp:BoundField DataField="IsDefault" HeaderText="默认" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
