<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Article_ArticleCategory_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>文章分类</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加文章分类" /><asp:Label ID="lblEdit" runat="server" Text="编辑文章分类" />
			<asp:HyperLink ID="lkReturn" runat="server" Text="返回列表" Font-Size="12px" /></h3>
		<asp:Panel ID="PanelShow" runat="server">
			<table id="OperateTable" runat="server" cellpadding="4">
				<tr>
					<td align="right"><asp:Label ID="Label1" runat="server" Text="分类名称" /></td>
					<td><asp:TextBox ID="txtName" runat="server" MaxLength="50" />
						<cc2:RequiredFieldValidator ID="cvNameAdd" runat="server" ControlToValidate="txtName" ErrorMessage="请输入分类名称" Display="Dynamic" ForeColor="Red" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="Label2" runat="server" Text="英文名称" /></td>
					<td><asp:TextBox ID="txtEnglishName" runat="server" MaxLength="50" />
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEnglishName" ValidationExpression="^[A-Za-z0-9 _\-]*$" ErrorMessage="只能是字母、数字" Display="Dynamic" ForeColor="Red" /></td>
				</tr>
				<tr id="trHeadID" runat="server">
					<td align="right"><asp:Label ID="Label3" runat="server" Text="上级分类" /></td>
					<td><asp:TextBox ID="txtHeadID" runat="server" Text="一级分类" ReadOnly="true" OnTextChanged="txtHeadId_TextChanged" />
						<asp:HiddenField ID="hftxtHeadID" runat="server" Value="0" />
						<input type="button" value="选择" onclick="window.open('Article_ArticleCategory_Manage_Dialog.aspx','artcate','width=600,height=400,scrollbars=yes')" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="Label4" runat="server" Text="搜索关键字" /></td>
					<td><asp:TextBox ID="txtSearchKey" runat="server" Columns="40" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="Label5" runat="server" Text="说明" /></td>
					<td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="40" />
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtDescription" ErrorMessage="请输入说明" Display="Dynamic" ForeColor="Red" />
						<cc2:RegularExpressionValidator ID="revDescription" runat="server" ControlToValidate="txtDescription" ValidationExpression="^[\s\S]{0,200}$" ErrorMessage="说明不能超过200字" Display="Dynamic" ForeColor="Red" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="Label6" runat="server" Text="排序" /></td>
					<td><asp:TextBox ID="txtOrderID" runat="server" Width="60" /> 数字，不能与其它分类相同</td>
				</tr>
			</table>
			<div style="padding:4px 0 0 100px">
				<asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
				<asp:Button ID="btnEdit" runat="server" Text="保存" OnClick="btnEdit_Click" />
				<input id="iptReset" type="reset" value="重置" runat="server" />
				<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" />
			</div>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="IsEdit" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
