<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_Public_Dialog" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>综合类样式字段</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>综合类样式字段</b> 点字段把它插到样式内容的光标处（写作 {PUB:字段}）</p>
		<div style="line-height:28px">
			<input type="button" value="链接地址" onclick="InsertField('{PUB:url}')" />
			<input type="button" value="编号" onclick="InsertField('{PUB:id}')" />
			<input type="button" value="标题" onclick="InsertField('{PUB:title}')" />
			<input type="button" value="内容" onclick="InsertField('{PUB:content}')" />
		</div>
		<p><input type="button" value="关闭" onclick="window.close()" /></p>
	</form>
</body>
</html>
