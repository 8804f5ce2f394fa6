<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_MultiUpLoad_Operate" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>批量上传商品</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server" enctype="multipart/form-data">
		<h3><asp:Label ID="lblAdd" runat="server" Text="批量上传商品"></asp:Label></h3>
		<table id="OperateTable" runat="server" cellpadding="4">
			<tr><td><asp:Label ID="lblCategory" runat="server" Text="商品分类"></asp:Label></td>
				<td><asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged" CausesValidation="false"></asp:DropDownList>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlCategory" Display="Dynamic" ForeColor="Red" ErrorMessage="请选择分类"></cc2:RequiredFieldValidator></td></tr>
			<tr><td><asp:Label ID="lblBrand" runat="server" Text="品牌"></asp:Label></td><td><asp:DropDownList ID="ddlBrand" runat="server"></asp:DropDownList></td></tr>
			<tr><td><asp:Label ID="lblUpDataFile" runat="server" Text="CSV 文件"></asp:Label></td>
				<td><asp:FileUpload ID="fuProduct" runat="server" />
					<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="第一行为字段名，第二行为说明，从第三行起每行一个商品" />
					<asp:Label ID="lblCsvDown" runat="server"><a href="../temp/tmpProduct/ProductTemplate.csv">下载 CSV 模板</a></asp:Label></td></tr>
			<tr><td></td><td><asp:Button ID="btnAdd" runat="server" Text="上传并预览" OnClick="btnAdd_Click" /></td></tr>
		</table>
		<div id="tabShowRecord" runat="server" visible="false">
			<p><asp:Label ID="lblCategoryName" runat="server" Text="分类："></asp:Label><asp:Label ID="lblCategoryInfo" runat="server"></asp:Label>
				<asp:Label ID="lblBrandName" runat="server" Text="品牌："></asp:Label><asp:Label ID="lblBrandInfo" runat="server"></asp:Label></p>
			<asp:GridView ID="GridViewProduct" runat="server" AutoGenerateColumns="true">
				<Columns>
					<asp:TemplateField HeaderText="状态"><ItemTemplate><asp:Label ID="ID" runat="server" Text='<%# Eval("ID") %>'></asp:Label></ItemTemplate></asp:TemplateField>
				</Columns>
			</asp:GridView>
			<p><asp:Button ID="btnInputRecord" runat="server" Text="确认导入" OnClick="btnInputRecord_Click" CausesValidation="false" /></p>
		</div>
		<div id="divJs" runat="server"></div>
	</form>
</body>
</html>
