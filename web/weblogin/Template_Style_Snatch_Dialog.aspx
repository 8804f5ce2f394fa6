<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_Snatch_Dialog" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>夺宝奇兵样式字段</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>夺宝奇兵样式字段</b> 点字段把它插到样式内容的光标处（写作 {SS:字段}）</p>
		<div style="line-height:28px">
			<input type="button" value="链接地址" onclick="InsertField('{SS:url}')" />
			<input type="button" value="编号" onclick="InsertField('{SS:id}')" />
			<input type="button" value="名称" onclick="InsertField('{SS:name}')" />
			<input type="button" value="最低价" onclick="InsertField('{SS:minprice}')" />
			<input type="button" value="最高价" onclick="InsertField('{SS:maxprice}')" />
			<input type="button" value="市场价" onclick="InsertField('{SS:marketprice}')" />
			<input type="button" value="积分" onclick="InsertField('{SS:score}')" />
			<input type="button" value="列表图" onclick="InsertField('{SS:srclist}')" />
			<input type="button" value="大图" onclick="InsertField('{SS:srcdetail}')" />
			<input type="button" value="说明" onclick="InsertField('{SS:description}')" />
			<input type="button" value="开始时间" onclick="InsertField('{SS:startdate}')" />
			<input type="button" value="结束时间" onclick="InsertField('{SS:enddate}')" />
		</div>
		<p><input type="button" value="关闭" onclick="window.close()" /></p>
	</form>
</body>
</html>
