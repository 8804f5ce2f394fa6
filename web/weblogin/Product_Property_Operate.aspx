<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_Property_Operate" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>商品属性</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加属性"></asp:Label><asp:Label ID="lblEdit" runat="server" Text="编辑属性" Visible="false"></asp:Label></h3>
		<table cellpadding="4">
			<tr><td><asp:Label ID="lblTitle" runat="server" Text="属性名称"></asp:Label></td><td id="tdName" runat="server"><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td></tr>
			<tr><td><asp:Label ID="lblStartDate" runat="server" Text="商品类型"></asp:Label></td><td><asp:DropDownList ID="ddlPropertyId" runat="server"></asp:DropDownList></td></tr>
			<tr><td><asp:Label ID="lblOrderId" runat="server" Text="排序"></asp:Label></td><td><asp:TextBox ID="txtOrderId" runat="server"></asp:TextBox>
				<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="数字大的排在前面" /></td></tr>
			<tr><td><asp:Label ID="lblSearch" runat="server" Text="用于搜索"></asp:Label></td><td><asp:CheckBox ID="cbSearch_disable" runat="server" /></td></tr>
			<tr><td><asp:Label ID="lblInputType" runat="server" Text="录入方式"></asp:Label></td>
				<td><asp:RadioButtonList ID="rblInputType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rblInputType_SelectedIndexChanged"></asp:RadioButtonList></td></tr>
			<tr><td></td><td>
				<asp:Panel ID="pDefaultValue" runat="server" Visible="false"><asp:Label ID="lblDefaultValue" runat="server" Text="默认值"></asp:Label><span id="tdDefaultValue" runat="server"><asp:TextBox ID="txtDefaultValue" runat="server"></asp:TextBox></span></asp:Panel>
				<asp:Panel ID="AreaPropertyValue" runat="server" Visible="false">
					<asp:Label ID="lblPropertyValue" runat="server" Text="可选值："></asp:Label>
					<asp:LinkButton ID="lbADD" runat="server" Text="添加" OnClick="lbADD_Click" /> |
					<asp:LinkButton ID="lbEdit" runat="server" Text="编辑" OnClick="lbEdit_Click" OnClientClick="return CheckSelect()" /> |
					<asp:LinkButton ID="lbDel" runat="server" Text="删除" OnClick="lbDel_Click" OnClientClick="return CheckSelect()" />
					<cc1:BrineRioGridView ID="GridViewShow" runat="server" AllowPaging="false" AllowSorting="false" EmptyDataText="还没有可选值" Width="300">
						<Columns>
							<asp:TemplateField><ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
							<asp:BoundField DataField="Value" HeaderText="值" />
						</Columns>
					</cc1:BrineRioGridView>
					<asp:Label ID="lblVotePropertyValue" runat="server" Text="值"></asp:Label> <asp:TextBox ID="txtPropertyValue" runat="server"></asp:TextBox>
					<asp:Button ID="btnPropertyValueAdd" runat="server" Text="添加值" OnClick="btnPropertyValueAdd_Click" />
					<asp:Button ID="btnPropertyValueEdit" runat="server" Text="修改值" OnClick="btnPropertyValueEdit_Click" Visible="false" />
					<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Text="编辑商品时从这些值中选择" />
				</asp:Panel></td></tr>
			<tr><td></td><td><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
				<asp:Button ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" Visible="false" />
				<input id="iptReset" type="reset" value="重置" /></td></tr>
		</table>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
