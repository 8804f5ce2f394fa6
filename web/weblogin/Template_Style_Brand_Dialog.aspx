<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_Brand_Dialog" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>品牌样式字段</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>品牌样式字段</b> 点字段把它插到样式内容的光标处（写作 {BS:字段}）</p>
		<div style="line-height:28px">
			<input type="button" value="链接地址" onclick="InsertField('{BS:url}')" />
			<input type="button" value="编号" onclick="InsertField('{BS:id}')" />
			<input type="button" value="名称" onclick="InsertField('{BS:name}')" />
			<input type="button" value="标题" onclick="InsertField('{BS:title}')" />
			<input type="button" value="标志" onclick="InsertField('{BS:srclist}')" />
			<input type="button" value="大图" onclick="InsertField('{BS:srcdetail}')" />
			<input type="button" value="网址" onclick="InsertField('{BS:website}')" />
			<input type="button" value="简介" onclick="InsertField('{BS:description}')" />
			<input type="button" value="介绍" onclick="InsertField('{BS:content}')" />
		</div>
		<p><input type="button" value="关闭" onclick="window.close()" /></p>
	</form>
</body>
</html>
