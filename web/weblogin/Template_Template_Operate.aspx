<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Template_Operate" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>登记模板</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p>先把模板文件夹（含 page、label、style、css）上传到站点的 template 目录下，再在这里登记。</p>
		<table cellpadding="4">
			<tr><td>模板名称</td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
			<tr><td>文件夹</td><td>template/<asp:TextBox ID="txtPath" runat="server" /></td></tr>
			<tr><td>作者</td><td><asp:TextBox ID="txtAuthor" runat="server" /></td></tr>
			<tr><td>编号</td><td><asp:TextBox ID="txtNumber" runat="server" /></td></tr>
			<tr><td>版本</td><td><asp:TextBox ID="txtVersion" runat="server" /></td></tr>
			<tr><td></td><td><asp:Button ID="btnAdd" runat="server" Text="登记" OnClick="btnAdd_Click" />
				<a href="Template_Template_Manage.aspx">返回列表</a></td></tr>
		</table>
	</form>
</body>
</html>
