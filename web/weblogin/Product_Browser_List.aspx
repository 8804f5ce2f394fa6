<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_Browser_List" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>浏览记录</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<p>名称 <asp:TextBox ID="txtName" runat="server" Width="100"></asp:TextBox>
			编号 <asp:TextBox ID="txtNumber" runat="server" Width="80"></asp:TextBox>
			分类 <asp:DropDownList ID="ddlCategoryId" runat="server"></asp:DropDownList>
			日期 <asp:TextBox ID="txtStartDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtStartDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-01-01"></cc2:RegularExpressionValidator>
			- <asp:TextBox ID="txtEndDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEndDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-01-01"></cc2:RegularExpressionValidator>
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></p>
		<p><asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有浏览记录">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="Number" HeaderText="商品编号" />
				<asp:BoundField DataField="Name" HeaderText="商品" />
				<asp:BoundField DataField="CategoryName" HeaderText="分类" />
				<asp:BoundField DataField="Date" HeaderText="浏览时间" />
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
