<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_MultiEditProduct_List" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>批量修改商品</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="批量修改商品"></asp:Label></h3>
		<table cellpadding="4">
			<tr><td><asp:Label ID="lblSelectType" runat="server" Text="选择商品"></asp:Label></td>
				<td><asp:RadioButtonList ID="rblSelectType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rblSelectType_SelectedIndexChanged"></asp:RadioButtonList></td></tr>
			<tr id="trCategory" runat="server"><td><asp:Label ID="lblCategory" runat="server" Text="分类"></asp:Label></td>
				<td><asp:DropDownList ID="ddlCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory_SelectedIndexChanged"></asp:DropDownList></td></tr>
			<tr id="trBrand" runat="server"><td><asp:Label ID="lblBrand" runat="server" Text="品牌"></asp:Label></td>
				<td><asp:DropDownList ID="ddlBrand" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBrand_SelectedIndexChanged"></asp:DropDownList></td></tr>
			<tr id="trProductList" runat="server"><td><asp:Label ID="lblProductList" runat="server" Text="商品"></asp:Label></td>
				<td><table><tr>
					<td><asp:Label ID="lblNonSelectProduct" runat="server" Text="可选商品"></asp:Label><br /><asp:ListBox ID="lbNonSelectProduct" runat="server" SelectionMode="Multiple" Rows="8" Width="200"></asp:ListBox></td>
					<td><asp:Button ID="btnAdd" runat="server" Text="&gt;&gt;" OnClick="btnAdd_Click" CausesValidation="false" /><br /><asp:Button ID="btnDel" runat="server" Text="&lt;&lt;" OnClick="btnDel_Click" CausesValidation="false" /></td>
					<td><asp:Label ID="lblSelectProduct" runat="server" Text="已选商品"></asp:Label><br /><asp:ListBox ID="lbSelectProduct" runat="server" SelectionMode="Multiple" Rows="8" Width="200"></asp:ListBox></td>
				</tr></table></td></tr>
			<tr id="trNumber" runat="server" visible="false"><td><asp:Label ID="lblNumber" runat="server" Text="商品编号"></asp:Label></td>
				<td><asp:TextBox ID="txtNumber" runat="server" TextMode="MultiLine" Rows="5"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtNumber" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入商品编号"></cc2:RequiredFieldValidator>
					<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="每行一个编号" /></td></tr>
			<tr><td><asp:Label ID="lblAttribute" runat="server" Text="修改项目"></asp:Label></td>
				<td><asp:ListBox ID="lbAttribute" runat="server" SelectionMode="Multiple" Rows="6"></asp:ListBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="lbAttribute" Display="Dynamic" ForeColor="Red" ErrorMessage="请选择修改项目"></cc2:RequiredFieldValidator>
					<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Text="按住 Ctrl 可多选" /></td></tr>
			<tr><td><asp:Label ID="lblEditType" runat="server" Text="修改方式"></asp:Label></td>
				<td><asp:RadioButtonList ID="rblEditType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
			<tr><td></td><td><asp:Button ID="btnConfirm" runat="server" Text="下一步" OnClick="btnConfirm_Click" />
				<input id="Button1" type="button" runat="server" value="返回" onclick="location.href='Product_Product_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
