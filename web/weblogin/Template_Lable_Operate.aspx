<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Lable_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>自定义标签</title>
	<script type="text/javascript" src="editor/fckeditor.js"></script>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b><asp:Label ID="lblTitleAdd" runat="server" Text="添加自定义标签" /><asp:Label ID="lblTitleEdit" runat="server" Text="修改自定义标签" Visible="false" /></b>
			<asp:Label ID="Label1" runat="server" Text="标签保存在 template/当前模板/label 下，页面里用 {web_标签名} 引用。" /></p>
		<table cellpadding="4">
			<tr>
				<td><asp:Label ID="lblcategory" runat="server" Text="分类" /></td>
				<td><asp:DropDownList ID="ddlXMLCategory" runat="server" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblTitle" runat="server" Text="标签名" /></td>
				<td><asp:TextBox ID="txtTitle" runat="server" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTitle" Display="Dynamic" ForeColor="Red" Text="请输入标签名" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblInsert" runat="server" Text="插入" /></td>
				<td><script type="text/javascript">LabelMenu();</script>
					<input type="button" id="Button1" runat="server" value="通用标签" onclick="OpenLabel('Template_Lable_Public_Dialog.aspx')" />
					<asp:Label ID="Label2" runat="server" Text="（选好后标签插到内容的光标处）" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblList" runat="server" Text="已有标签" /></td>
				<td><%= ButtonStr %></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblcontent" runat="server" Text="内容" /></td>
				<td><cc1:FCKeditor ID="fckcontent" runat="server" Width="760" Height="360" /></td>
			</tr>
			<tr>
				<td></td>
				<td><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
					<asp:Button ID="btnEdit" runat="server" Text="保存修改" OnClick="btnEdit_Click" Visible="false" />
					<input type="reset" id="iptReset" runat="server" value="重置" />
					<input type="button" id="Button2" runat="server" value="返回列表" onclick="location.href='Template_Lable_Manage.aspx'" /></td>
			</tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
