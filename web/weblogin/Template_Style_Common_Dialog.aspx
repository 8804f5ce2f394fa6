<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_Common_Dialog" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>通用样式片段</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>通用样式片段</b> 点字段把它插到样式内容的光标处</p>
		<div style="line-height:28px">
			<input type="button" value="商品名称链接" onclick="InsertField(this.getAttribute('f'))" f="<a href=&quot;{MS:url}&quot;>{MS:name}</a>" />
			<input type="button" value="商品图片" onclick="InsertField(this.getAttribute('f'))" f="<img src=&quot;{MS:srclist}&quot; />" />
			<input type="button" value="文章标题链接" onclick="InsertField(this.getAttribute('f'))" f="<a href=&quot;{AS:url}&quot;>{AS:title}</a>" />
			<input type="button" value="公告标题链接" onclick="InsertField(this.getAttribute('f'))" f="<a href=&quot;{NS:url}&quot;>{NS:title}</a>" />
			<input type="button" value="品牌名称链接" onclick="InsertField(this.getAttribute('f'))" f="<a href=&quot;{BS:url}&quot;>{BS:name}</a>" />
		</div>
		<p><input type="button" value="关闭" onclick="window.close()" /></p>
	</form>
</body>
</html>
