<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Css_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>样式表</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b><asp:Label ID="lblTitleAdd" runat="server" Text="样式表" /><asp:Label ID="lblTitleEdit" runat="server" Text="修改样式表" Visible="false" /></b>
			<asp:Label ID="Label1" runat="server" Text="模板" /> <%: tplname %> (template/<%: path %>/css)</p>
		<table cellpadding="4">
			<tr id="SelfPage" runat="server">
				<td><asp:Label ID="lblTitle" runat="server" Text="文件名" /></td>
				<td><asp:TextBox ID="txtTitle" runat="server" />.css
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtTitle" Display="Dynamic" ForeColor="Red" Text="请输入文件名" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblContent" runat="server" Text="内容" /></td>
				<td><asp:TextBox ID="fckcontent" runat="server" TextMode="MultiLine" Columns="100" Rows="24" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="fckcontent" Display="Dynamic" ForeColor="Red" Text="请输入内容" /></td>
			</tr>
			<tr>
				<td></td>
				<td><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
					<asp:Button ID="btnEdit" runat="server" Text="保存修改" OnClick="btnEdit_Click" Visible="false" />
					<input type="reset" id="iptReset" runat="server" value="重置" />
					<input type="button" id="Button1" runat="server" value="返回列表" onclick="location.href='Template_Css_Manage.aspx'" /></td>
			</tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
