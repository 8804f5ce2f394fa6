<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_Group_Dialog" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>团购样式字段</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>团购样式字段</b> 点字段把它插到样式内容的光标处（写作 {GS:字段}）</p>
		<div style="line-height:28px">
			<input type="button" value="链接地址" onclick="InsertField('{GS:url}')" />
			<input type="button" value="编号" onclick="InsertField('{GS:id}')" />
			<input type="button" value="名称" onclick="InsertField('{GS:name}')" />
			<input type="button" value="团购价" onclick="InsertField('{GS:price}')" />
			<input type="button" value="市场价" onclick="InsertField('{GS:marketprice}')" />
			<input type="button" value="订金" onclick="InsertField('{GS:needprice}')" />
			<input type="button" value="最多人数" onclick="InsertField('{GS:maxcount}')" />
			<input type="button" value="已团人数" onclick="InsertField('{GS:buycount}')" />
			<input type="button" value="图片" onclick="InsertField('{GS:srcdetail}')" />
			<input type="button" value="内容" onclick="InsertField('{GS:content}')" />
			<input type="button" value="结束时间" onclick="InsertField('{GS:enddate}')" />
		</div>
		<p><input type="button" value="关闭" onclick="window.close()" /></p>
	</form>
</body>
</html>
