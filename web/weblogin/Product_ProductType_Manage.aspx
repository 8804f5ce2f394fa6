<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_ProductType_Manage" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>商品类型管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<p><asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" /> |
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnUp" runat="server" Text="上移" OnClick="btnUp_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnDown" runat="server" Text="下移" OnClick="btnDown_Click" OnClientClick="return CheckSelect()" />
			 |
			<asp:LinkButton ID="btnToProductTypeList" runat="server" Text="属性" OnClick="btnToProductTypeList_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnFittingCategory" runat="server" Text="配件类型" OnClick="btnFittingCategory_Click" OnClientClick="return CheckSelect()" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="还没有商品类型">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" SortExpression="ID" />
				<asp:BoundField DataField="Name" HeaderText="类型名称" SortExpression="Name" />
				<asp:BoundField DataField="OrderID" HeaderText="排序" SortExpression="OrderID" />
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
