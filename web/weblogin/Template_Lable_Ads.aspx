<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Lable_Ads" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>广告标签</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b><%: TitleName %></b></p>
		<table cellpadding="3">
			<tr><td>标签</td><td><select id="LabelName"><option value="PUB=readads">广告</option></select></td></tr>
			<tr><td>广告</td><td><select lab="引用样式" v="<%: StyleName %>"><asp:Repeater ID="MallsTyleOptions" runat="server"><ItemTemplate><option value='<%# Eval("Mark") %>'><%# Eval("Name") %></option></ItemTemplate></asp:Repeater></select></td></tr>
			<tr><td></td><td><input type="button" value="<%: ButtonValue %>" onclick="BuildLabel()" /> <input type="button" value="关闭" onclick="window.close()" /></td></tr>
			<tr><td>生成的标签</td><td><textarea id="LabelText" cols="70" rows="3"></textarea></td></tr>
		</table>
		<table cellpadding="3" border="1" style="border-collapse:collapse">
			<tr><td>广告</td><td>调用标识</td><td>宽*高</td></tr>
			<asp:Repeater ID="MallsDataOptions" runat="server"><ItemTemplate><tr><td><%# Eval("Name") %></td><td><%# Eval("Mark") %></td><td><%# Eval("PicWidth") %>*<%# Eval("PicHeight") %></td></tr></ItemTemplate></asp:Repeater>
		</table>
		<script type="text/javascript"><%= LabelType %></script>
	</form>
</body>
</html>
