<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_Article_Dialog" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>文章样式字段</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>文章样式字段</b> 点字段把它插到样式内容的光标处（写作 {AS:字段}）</p>
		<div style="line-height:28px">
			<input type="button" value="链接地址" onclick="InsertField('{AS:url}')" />
			<input type="button" value="编号" onclick="InsertField('{AS:id}')" />
			<input type="button" value="标题" onclick="InsertField('{AS:title}')" />
			<input type="button" value="分类名" onclick="InsertField('{AS:name}')" />
			<input type="button" value="简介" onclick="InsertField('{AS:shortcontent}')" />
			<input type="button" value="内容" onclick="InsertField('{AS:content}')" />
			<input type="button" value="日期" onclick="InsertField('{AS:date}')" />
			<input type="button" value="点击数" onclick="InsertField('{AS:hits}')" />
			<input type="button" value="作者" onclick="InsertField('{AS:auther}')" />
			<input type="button" value="来源" onclick="InsertField('{AS:source}')" />
			<input type="button" value="图片" onclick="InsertField('{AS:srclist}')" />
			<input type="button" value="分类" onclick="InsertField('{AS:catename}')" />
		</div>
		<p><input type="button" value="关闭" onclick="window.close()" /></p>
	</form>
</body>
</html>
