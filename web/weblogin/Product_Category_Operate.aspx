<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_Category_Operate" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>商品分类</title>
	<script type="text/javascript">
		function OpenCategoryDialog() { window.open('Product_ProductCategory_Manage_Dialog.aspx', '', 'width=500,height=500,scrollbars=yes'); }
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加商品分类"></asp:Label><asp:Label ID="lblEdit" runat="server" Text="编辑商品分类" Visible="false"></asp:Label></h3>
		<table id="OperateTable" runat="server" cellpadding="4">
			<tr>
				<td><asp:Label ID="lblName" runat="server" Text="分类名称"></asp:Label></td>
				<td><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtName" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入分类名称"></cc2:RequiredFieldValidator>
					<cc1:HelpCtrl ID="HelpCtrl7" runat="server" ImageURL="images/help.gif" Text="分类的名称" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblHeadCategory" runat="server" Text="上级分类"></asp:Label></td>
				<td><asp:TextBox ID="txtHeadID" runat="server" Text="一级分类" OnTextChanged="txtHeadId_TextChanged"></asp:TextBox>
					<asp:HiddenField ID="hftxtHeadID" runat="server" Value="0" />
					<input type="button" value="选择" onclick="OpenCategoryDialog()" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtHeadID" Display="Dynamic" ForeColor="Red" ErrorMessage="请选择上级分类"></cc2:RequiredFieldValidator></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblSrcDetail" runat="server" Text="详细页模板"></asp:Label></td>
				<td><asp:TextBox ID="txtSrcDetail" runat="server"></asp:TextBox></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblSrcList" runat="server" Text="列表页模板"></asp:Label></td>
				<td><asp:TextBox ID="txtSrcList" runat="server"></asp:TextBox>
					<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="留空用默认模板" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblSearchKey" runat="server" Text="关键字"></asp:Label></td>
				<td><asp:TextBox ID="txtKeywords" runat="server"></asp:TextBox>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtKeywords" ValidationExpression="^[\s\S]{0,200}$" Display="Dynamic" ForeColor="Red" ErrorMessage="最多200字"></cc2:RegularExpressionValidator>
					<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Text="供搜索引擎使用" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblDescription" runat="server" Text="描述"></asp:Label></td>
				<td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3"></asp:TextBox>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="txtDescription" ValidationExpression="^[\s\S]{0,500}$" Display="Dynamic" ForeColor="Red" ErrorMessage="最多500字"></cc2:RegularExpressionValidator>
					<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Text="供搜索引擎使用" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblOrderId" runat="server" Text="排序"></asp:Label></td>
				<td><asp:TextBox ID="txtOrderId" runat="server" Text="0"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtOrderId" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入排序"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtOrderId" ValidationExpression="^\d+$" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入整数"></cc2:RegularExpressionValidator>
					<cc1:HelpCtrl ID="HelpCtrl4" runat="server" ImageURL="images/help.gif" Text="数字大的排在前面" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblProductType" runat="server" Text="商品类型"></asp:Label></td>
				<td><asp:DropDownList ID="ddlProductType" runat="server"></asp:DropDownList>
					<cc1:HelpCtrl ID="HelpCtrl5" runat="server" ImageURL="images/help.gif" Text="分类下商品的属性类型" /></td>
			</tr>
			<tr id="nonUseful" runat="server">
				<td><asp:Label ID="lblIsShow" runat="server" Text="是否显示"></asp:Label></td>
				<td><input id="cbIsShow" type="checkbox" runat="server" checked="checked" />
					<cc1:HelpCtrl ID="HelpCtrl6" runat="server" ImageURL="images/help.gif" Text="前台是否显示该分类" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblRelatedBrand" runat="server" Text="关联品牌"></asp:Label></td>
				<td>
					<table>
						<tr>
							<td><asp:Label ID="lblNonSelectBrand" runat="server" Text="可选品牌"></asp:Label><br />
								<asp:ListBox ID="lbNonSelectBrand" runat="server" SelectionMode="Multiple" Rows="6" Width="140"></asp:ListBox></td>
							<td><asp:Button ID="btnAddBrand" runat="server" Text="添加&gt;&gt;" OnClick="btnAddBrand_Click" CausesValidation="false" /><br />
								<asp:Button ID="btnDelBrand" runat="server" Text="&lt;&lt;移除" OnClick="btnDelBrand_Click" CausesValidation="false" /></td>
							<td><asp:Label ID="lblSelectBrand" runat="server" Text="已选品牌"></asp:Label><br />
								<asp:ListBox ID="lbSelectBrand" runat="server" SelectionMode="Multiple" Rows="6" Width="140"></asp:ListBox></td>
						</tr>
					</table>
				</td>
			</tr>
			<tr>
				<td></td>
				<td><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
					<asp:Button ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" Visible="false" />
					<input id="iptReset" type="reset" value="重置" />
					<input id="btnReturn" type="button" value="返回" runat="server" onclick="location.href='Product_Category_Manage.aspx'" /></td>
			</tr>
		</table>
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
