<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Advertisement_AdsCategory_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>广告分类</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblTitleAdd" runat="server" Text="广告分类" /><asp:Label ID="lblTitleEdit" runat="server" Text="编辑广告分类" Visible="false" /></h3>
		<table cellpadding="4">
			<tr>
				<td align="right"><asp:Label ID="lblName" runat="server" Text="分类名称" /></td>
				<td><asp:TextBox ID="txtName" runat="server" MaxLength="50" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" ErrorMessage="请输入分类名称" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="lblHeadID" runat="server" Text="上级分类编号" /></td>
				<td><asp:TextBox ID="txtHeadID" runat="server" Text="0" Width="60" />
					<input type="button" value="选择" onclick="window.open('Advertisement_AdsCategory_Manage_Dialog.aspx?f=txtHeadID','adscate','width=600,height=400')" />
					0 为顶级分类
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtHeadID" ErrorMessage="请输入上级分类编号" Display="Dynamic" ForeColor="Red" />
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtHeadID" ValidationExpression="^\d+$" ErrorMessage="编号只能是数字" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="lblDescription" runat="server" Text="说明" /></td>
				<td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="40" />
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtDescription" ValidationExpression="^[\s\S]{0,200}$" ErrorMessage="说明不能超过200字" Display="Dynamic" ForeColor="Red" /></td>
			</tr>
			<tr>
				<td></td>
				<td><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
					<asp:Button ID="btnEdit" runat="server" Text="保存" OnClick="btnEdit_Click" Visible="false" />
					<input id="iptReset" type="reset" value="重置" runat="server" />
					<input id="Button1" type="button" value="返回" runat="server" onclick="location.href='Advertisement_AdsCategory_Manage.aspx'" /></td>
			</tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
