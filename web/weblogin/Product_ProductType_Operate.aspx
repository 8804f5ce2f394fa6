<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_ProductType_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>商品类型</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>商品类型</b>
		<table cellpadding="4">
			<tr><td align="right">类型名称：</td>
				<td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='Product_ProductType_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
