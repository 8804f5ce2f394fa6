<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_VirtualCard_Manage" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>虚拟卡管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server" enctype="multipart/form-data">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<p><asp:Label ID="lblCardNum" runat="server" Text="卡号"></asp:Label> <asp:TextBox ID="txtSearchCardNum" runat="server" Width="100"></asp:TextBox>
			<asp:Label ID="lblOrderNum" runat="server" Text="订单号"></asp:Label> <asp:TextBox ID="txtOrderNum" runat="server" Width="100"></asp:TextBox>
			<asp:Label ID="lblProductName" runat="server" Text="商品"></asp:Label> <asp:TextBox ID="txtSearchProductName" runat="server" Width="100"></asp:TextBox>
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" CausesValidation="false" /></p>
		<p><asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" CausesValidation="false" /> |
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /> |
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" CausesValidation="false" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有虚拟卡">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="Number" HeaderText="卡号" />
				<asp:BoundField DataField="ProductName" HeaderText="商品" />
				<asp:TemplateField HeaderText="已售"><ItemTemplate><%# IsSolded(Eval("IsSold").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="OrderNumber" HeaderText="订单号" />
				<asp:BoundField DataField="Date" HeaderText="添加时间" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="ShowADD" runat="server" Visible="false">
			<table cellpadding="4">
				<tr id="trSearchProduct" runat="server"><td><asp:Label ID="lblSearchProduct" runat="server" Text="查找商品"></asp:Label></td>
					<td><asp:TextBox ID="txtProductName" runat="server"></asp:TextBox> <asp:Button ID="btnSearchProduct" runat="server" Text="搜索" OnClick="btnSearchProduct_Click" CausesValidation="false" /></td></tr>
				<tr><td><asp:Label ID="lblProduct" runat="server" Text="商品"></asp:Label></td><td><asp:DropDownList ID="ddlProductID" runat="server"></asp:DropDownList></td></tr>
				<tr id="trNumber" runat="server"><td><asp:Label ID="lblCardNumber" runat="server" Text="卡号"></asp:Label></td>
					<td><asp:TextBox ID="txtCardNumber" runat="server"></asp:TextBox>
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtCardNumber" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入卡号"></cc2:RequiredFieldValidator>
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtCardNumber" ValidationExpression="^[0-9A-Za-z\-]{1,50}$" Display="Dynamic" ForeColor="Red" ErrorMessage="卡号只能是字母、数字"></cc2:RegularExpressionValidator></td></tr>
				<tr id="trPassword" runat="server"><td><asp:Label ID="lblCardPassWord" runat="server" Text="密码"></asp:Label></td>
					<td><asp:TextBox ID="txtCardPassWord" runat="server" TextMode="Password"></asp:TextBox>
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtCardPassWord" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入密码"></cc2:RequiredFieldValidator>
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtCardPassWord" ValidationExpression="^[0-9A-Za-z]{1,50}$" Display="Dynamic" ForeColor="Red" ErrorMessage="密码只能是字母、数字"></cc2:RegularExpressionValidator></td></tr>
				<tr><td></td><td><asp:CheckBox ID="cbFileUp" runat="server" Text="从文件导入" AutoPostBack="true" OnCheckedChanged="cbFileUp_CheckedChanged" CausesValidation="false" />
					<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="文本文件，每行“卡号,密码”" /></td></tr>
				<tr id="trFileUp" runat="server" visible="false"><td><asp:Label ID="lblUploadArr" runat="server" Text="文件"></asp:Label></td><td><asp:FileUpload ID="fuCardNumber" runat="server" /></td></tr>
				<tr><td></td><td><asp:Button ID="btnAddT" runat="server" Text="添加" OnClick="btnAddT_Click" />
					<asp:Button ID="btnEditT" runat="server" Text="修改" OnClick="btnEditT_Click" Visible="false" /></td></tr>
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
