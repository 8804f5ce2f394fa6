<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_Coupon_Dialog" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>优惠券样式字段</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>优惠券样式字段</b> 点字段把它插到样式内容的光标处（写作 {YS:字段}）</p>
		<div style="line-height:28px">
			<input type="button" value="链接地址" onclick="InsertField('{YS:url}')" />
			<input type="button" value="编号" onclick="InsertField('{YS:id}')" />
			<input type="button" value="名称" onclick="InsertField('{YS:name}')" />
			<input type="button" value="满多少" onclick="InsertField('{YS:needprice}')" />
			<input type="button" value="减多少" onclick="InsertField('{YS:minusprice}')" />
			<input type="button" value="图片" onclick="InsertField('{YS:src}')" />
			<input type="button" value="开始时间" onclick="InsertField('{YS:startdate}')" />
			<input type="button" value="结束时间" onclick="InsertField('{YS:enddate}')" />
		</div>
		<p><input type="button" value="关闭" onclick="window.close()" /></p>
	</form>
</body>
</html>
