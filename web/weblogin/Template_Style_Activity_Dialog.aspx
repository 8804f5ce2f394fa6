<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_Activity_Dialog" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>活动样式字段</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>活动样式字段</b> 点字段把它插到样式内容的光标处（写作 {HS:字段}）</p>
		<div style="line-height:28px">
			<input type="button" value="链接地址" onclick="InsertField('{HS:url}')" />
			<input type="button" value="编号" onclick="InsertField('{HS:id}')" />
			<input type="button" value="名称" onclick="InsertField('{HS:name}')" />
			<input type="button" value="内容" onclick="InsertField('{HS:content}')" />
			<input type="button" value="开始时间" onclick="InsertField('{HS:startdate}')" />
			<input type="button" value="结束时间" onclick="InsertField('{HS:enddate}')" />
			<input type="button" value="积分" onclick="InsertField('{HS:score}')" />
		</div>
		<p><input type="button" value="关闭" onclick="window.close()" /></p>
	</form>
</body>
</html>
