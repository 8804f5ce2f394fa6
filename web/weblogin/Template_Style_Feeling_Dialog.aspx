<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_Feeling_Dialog" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>留言样式字段</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>留言样式字段</b> 点字段把它插到样式内容的光标处（写作 {FS:字段}）</p>
		<div style="line-height:28px">
			<input type="button" value="标题" onclick="InsertField('{FS:title}')" />
			<input type="button" value="内容" onclick="InsertField('{FS:content}')" />
			<input type="button" value="留言人" onclick="InsertField('{FS:username}')" />
			<input type="button" value="日期" onclick="InsertField('{FS:date}')" />
			<input type="button" value="回复" onclick="InsertField('{FS:remark}')" />
			<input type="button" value="回复日期" onclick="InsertField('{FS:remarkdate}')" />
		</div>
		<p><input type="button" value="关闭" onclick="window.close()" /></p>
	</form>
</body>
</html>
