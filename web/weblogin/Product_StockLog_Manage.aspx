<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_StockLog_Manage" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>库存记录</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<p><asp:Label ID="lblName" runat="server" Text="商品名称"></asp:Label> <asp:TextBox ID="txtName" runat="server"></asp:TextBox>
			<asp:Label ID="lblDate" runat="server" Text="日期"></asp:Label> <asp:TextBox ID="txtStartDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtStartDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-01-01"></cc2:RegularExpressionValidator>
			- <asp:TextBox ID="txtEndDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEndDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-01-01"></cc2:RegularExpressionValidator>
			<asp:Label ID="lblIsOut" runat="server" Text="类型"></asp:Label> <asp:DropDownList ID="ddlIsOut" runat="server"></asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></p>
		<p><asp:LinkButton ID="btnAdd" runat="server" Text="入库/出库" OnClick="btnAdd_Click" CausesValidation="false" /> |
			<asp:LinkButton ID="btnDel" runat="server" Text="删除记录" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有库存记录">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" SortExpression="ID" />
				<asp:BoundField DataField="ProductName" HeaderText="商品" />
				<asp:BoundField DataField="PdtDesc" HeaderText="规格" />
				<asp:TemplateField HeaderText="类型"><ItemTemplate><%# FormatIsOut(Eval("IsOut").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Count" HeaderText="数量" />
				<asp:BoundField DataField="UserName" HeaderText="操作人" />
				<asp:BoundField DataField="Date" HeaderText="时间" />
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
