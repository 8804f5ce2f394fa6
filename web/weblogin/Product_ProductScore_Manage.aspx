<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_ProductScore_Manage" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>积分商品管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<p><asp:Label ID="lblName" runat="server" Text="名称"></asp:Label> <asp:TextBox ID="txtName" runat="server"></asp:TextBox>
			<asp:Label ID="lblNumber" runat="server" Text="编号"></asp:Label> <asp:TextBox ID="txtNumber" runat="server"></asp:TextBox>
			<asp:Label ID="lblCategoryId" runat="server" Text="分类"></asp:Label> <asp:DropDownList ID="ddlCategoryId" runat="server"></asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></p>
		<p><asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" /> |
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnUp" runat="server" Text="上移" OnClick="btnUp_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnDown" runat="server" Text="下移" OnClick="btnDown_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnChangeNormalProduct" runat="server" Text="转为普通商品" OnClick="btnChangeNormalProduct_Click" OnClientClick="return CheckSelect()" /></p>
		<cc1:NewBrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有商品">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="Number" HeaderText="商品编号" />
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="CategoryName" HeaderText="分类" />
				<asp:BoundField DataField="MemberPrice" HeaderText="价格" DataFormatString="{0:0.00}" />
				<asp:BoundField DataField="ChangeScore" HeaderText="兑换积分" />
				<asp:BoundField DataField="Storage" HeaderText="库存" />
			</Columns>
		</cc1:NewBrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
