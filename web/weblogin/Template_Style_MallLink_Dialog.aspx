<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_MallLink_Dialog" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>商品样式字段</title>
	<script type="text/javascript" src="js/Template_Label.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>商品样式字段</b> 点字段把它插到样式内容的光标处（写作 {MS:字段}）</p>
		<div style="line-height:28px">
			<input type="button" value="链接地址" onclick="InsertField('{MS:url}')" />
			<input type="button" value="编号" onclick="InsertField('{MS:id}')" />
			<input type="button" value="名称" onclick="InsertField('{MS:name}')" />
			<input type="button" value="简称" onclick="InsertField('{MS:shortname}')" />
			<input type="button" value="货号" onclick="InsertField('{MS:number}')" />
			<input type="button" value="会员价" onclick="InsertField('{MS:memberprice}')" />
			<input type="button" value="市场价" onclick="InsertField('{MS:marketprice}')" />
			<input type="button" value="积分" onclick="InsertField('{MS:score}')" />
			<input type="button" value="列表图" onclick="InsertField('{MS:srclist}')" />
			<input type="button" value="大图" onclick="InsertField('{MS:srcdetail}')" />
			<input type="button" value="简介" onclick="InsertField('{MS:shortcontent}')" />
			<input type="button" value="详细介绍" onclick="InsertField('{MS:content}')" />
			<input type="button" value="日期" onclick="InsertField('{MS:date}')" />
			<input type="button" value="库存" onclick="InsertField('{MS:storage}')" />
			<input type="button" value="品牌" onclick="InsertField('{MS:brandname}')" />
			<input type="button" value="单位" onclick="InsertField('{MS:unit}')" />
			<input type="button" value="重量" onclick="InsertField('{MS:weight}')" />
			<input type="button" value="点击数" onclick="InsertField('{MS:hitcount}')" />
			<input type="button" value="销量" onclick="InsertField('{MS:buycount}')" />
			<input type="button" value="评论数" onclick="InsertField('{MS:reviewcount}')" />
			<input type="button" value="分类标题" onclick="InsertField('{MS:title}')" />
			<input type="button" value="上级分类" onclick="InsertField('{MS:headid}')" />
			<input type="button" value="分类级别" onclick="InsertField('{MS:level}')" />
		</div>
		<p><input type="button" value="关闭" onclick="window.close()" /></p>
	</form>
</body>
</html>
