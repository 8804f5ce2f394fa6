<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_Notice_Dialog" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>公告样式字段</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>公告样式字段</b> 点字段把它插到样式内容的光标处（写作 {NS:字段}）</p>
		<div style="line-height:28px">
			<input type="button" value="链接地址" onclick="InsertField('{NS:url}')" />
			<input type="button" value="编号" onclick="InsertField('{NS:id}')" />
			<input type="button" value="标题" onclick="InsertField('{NS:title}')" />
			<input type="button" value="内容" onclick="InsertField('{NS:content}')" />
			<input type="button" value="作者" onclick="InsertField('{NS:author}')" />
			<input type="button" value="日期" onclick="InsertField('{NS:date}')" />
			<input type="button" value="点击数" onclick="InsertField('{NS:hits}')" />
		</div>
		<p><input type="button" value="关闭" onclick="window.close()" /></p>
	</form>
</body>
</html>
