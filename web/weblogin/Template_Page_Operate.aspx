<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Page_Operate" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>模板页面</title>
	<script type="text/javascript" src="editor/fckeditor.js"></script>
	<script type="text/javascript" src="js/Template_Label.js"></script>
	<script type="text/javascript">
	// 默认页面(0)从列表选，自定义页面(1)填文件名
	function ChangeType(t) {
		document.getElementById("SelectPage").style.display = t == 0 ? "" : "none";
		document.getElementById("SelfPage").style.display = t == 1 ? "" : "none";
	}
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>模板 <%: tplname %> (template/<%: path %>/page)</b></p>
		<table cellpadding="4">
			<tr id="PageType" runat="server">
				<td>页面类型</td>
				<td><input type="radio" name="PageType" value="0" checked="checked" onclick="ChangeType(0)" />默认页面
					<input type="radio" name="PageType" value="1" onclick="ChangeType(1)" />自定义页面</td>
			</tr>
			<tr id="SelectPage" runat="server">
				<td>默认页面</td>
				<td><asp:DropDownList ID="ddlPage" runat="server" /></td>
			</tr>
			<tr id="SelfPage" runat="server" style="display:none">
				<td>页面文件名</td>
				<td><asp:TextBox ID="txtTitle" runat="server" />.html</td>
			</tr>
			<tr>
				<td>页面内容</td>
				<td><script type="text/javascript">LabelMenu();</script>
					<cc1:FCKeditor ID="fckcontent" runat="server" Width="760" Height="420" /></td>
			</tr>
			<tr>
				<td></td>
				<td><asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
					<asp:LinkButton ID="btnEdit" runat="server" Text="保存修改" OnClick="btnEdit_Click" Visible="false" />
					<a href="Template_Page_Manage.aspx">返回列表</a></td>
			</tr>
		</table>
	</form>
</body>
</html>
