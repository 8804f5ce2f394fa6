<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_OutStock_Manage" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>缺货登记</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<p><asp:Label ID="lblName" runat="server" Text="商品"></asp:Label> <asp:TextBox ID="txtName" runat="server" Width="100"></asp:TextBox>
			<asp:Label ID="lblUserName" runat="server" Text="会员"></asp:Label> <asp:TextBox ID="txtUserName" runat="server" Width="80"></asp:TextBox>
			<asp:Label ID="lblDate" runat="server" Text="登记日期"></asp:Label> <asp:TextBox ID="txtStartDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtStartDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-01-01"></cc2:RegularExpressionValidator>
			- <asp:TextBox ID="txtEndDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEndDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-01-01"></cc2:RegularExpressionValidator>
			<asp:Label ID="lblLatestDate" runat="server" Text="希望到货"></asp:Label> <asp:TextBox ID="txtSLatestDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtSLatestDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-01-01"></cc2:RegularExpressionValidator>
			- <asp:TextBox ID="txtELatestDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="txtELatestDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-01-01"></cc2:RegularExpressionValidator>
			<asp:Label ID="lblIsDeal" runat="server" Text="已处理"></asp:Label> <asp:DropDownList ID="ddlIsDeal" runat="server"></asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></p>
		<p><asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /> |
			<asp:LinkButton ID="btnInStock" runat="server" Text="到货入库" OnClick="btnInStock_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /> |
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有缺货登记">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="ProductName" HeaderText="商品" />
				<asp:BoundField DataField="Count" HeaderText="数量" />
				<asp:BoundField DataField="UserName" HeaderText="会员" />
				<asp:BoundField DataField="TrueName" HeaderText="姓名" />
				<asp:BoundField DataField="Telephone" HeaderText="电话" />
				<asp:BoundField DataField="LatestDate" HeaderText="希望到货" DataFormatString="{0:yyyy-MM-dd}" />
				<asp:TemplateField HeaderText="已处理"><ItemTemplate><%# FormatIsOut(Eval("IsDeal").ToString()) %></ItemTemplate></asp:TemplateField>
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
