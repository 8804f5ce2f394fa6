<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_FormInfo_Dialog" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>留言表单片段</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>留言表单片段</b> 点字段把它插到样式内容的光标处</p>
		<div style="line-height:28px">
			<input type="button" value="标题框" onclick="InsertField(this.getAttribute('f'))" f="<input type=&quot;text&quot; name=&quot;title&quot; />" />
			<input type="button" value="内容框" onclick="InsertField(this.getAttribute('f'))" f="<textarea name=&quot;content&quot;></textarea>" />
			<input type="button" value="邮箱框" onclick="InsertField(this.getAttribute('f'))" f="<input type=&quot;text&quot; name=&quot;email&quot; />" />
			<input type="button" value="电话框" onclick="InsertField(this.getAttribute('f'))" f="<input type=&quot;text&quot; name=&quot;telephone&quot; />" />
			<input type="button" value="提交按钮" onclick="InsertField(this.getAttribute('f'))" f="<input type=&quot;submit&quot; value=&quot;提交&quot; />" />
		</div>
		<p><input type="button" value="关闭" onclick="window.close()" /></p>
	</form>
</body>
</html>
