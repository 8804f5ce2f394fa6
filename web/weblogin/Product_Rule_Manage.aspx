<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_Rule_Manage" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>商品编号规则</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<p>规则类别：<% foreach (System.Data.DataRow r in BrineRio.Data.DatabaseProvider.GetInstance().GetRuleCategory().Rows) { %>
			<a href="Product_Rule_Manage.aspx?categoryid=<%= r["id"] %>"<%= r["id"].ToString() == categoryid ? " style=\"font-weight:bold\"" : "" %>><%= HttpUtility.HtmlEncode(r["Name"]) %></a>
			<% } %></p>
		<p><asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" CausesValidation="false" /> |
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /> |
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="还没有规则">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="Value" HeaderText="代码" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="ShowADD" runat="server" Visible="false">
			<table cellpadding="4">
				<tr><td><asp:Label ID="lblName" runat="server" Text="名称"></asp:Label></td><td><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入名称"></cc2:RequiredFieldValidator>
					<asp:Label ID="lblHelpNtice" runat="server" Text="如：服装"></asp:Label></td></tr>
				<tr><td><asp:Label ID="lblCode" runat="server" Text="代码"></asp:Label></td><td><asp:TextBox ID="txtCode" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtCode" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入代码"></cc2:RequiredFieldValidator>
					<asp:Label ID="lblHelpNotice2" runat="server" Text="编号中使用的字母，如：FZ"></asp:Label></td></tr>
				<tr><td></td><td><asp:Button ID="btnAddT" runat="server" Text="添加" OnClick="btnAddT_Click" />
					<asp:Button ID="btnEditT" runat="server" Text="修改" OnClick="btnEditT_Click" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
