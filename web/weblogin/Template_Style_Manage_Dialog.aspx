<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_Manage_Dialog" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>样式字段</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><b>各类样式可用的字段</b>（样式里写作 {类别:字段}，如 {MS:name}）</p>
		<ul style="line-height:22px">
			<li><a href="Template_Style_MallLink_Dialog.aspx">商品 MS</a></li>
			<li><a href="Template_Style_Article_Dialog.aspx">文章 AS</a></li>
			<li><a href="Template_Style_Notice_Dialog.aspx">公告 NS</a></li>
			<li><a href="Template_Style_Brand_Dialog.aspx">品牌 BS</a></li>
			<li><a href="Template_Style_Guide_Dialog.aspx">导购 DS</a></li>
			<li><a href="Template_Style_Gift_Dialog.aspx">礼品 LS</a></li>
			<li><a href="Template_Style_Group_Dialog.aspx">团购 GS</a></li>
			<li><a href="Template_Style_Snatch_Dialog.aspx">夺宝奇兵 SS</a></li>
			<li><a href="Template_Style_Activity_Dialog.aspx">活动 HS</a></li>
			<li><a href="Template_Style_Feeling_Dialog.aspx">留言 FS</a>（<a href="Template_Style_FormInfo_Dialog.aspx">表单片段</a>）</li>
			<li><a href="Template_Style_Coupon_Dialog.aspx">优惠券 YS</a></li>
			<li><a href="Template_Style_Public_Dialog.aspx">综合类 PUB</a></li>
			<li><a href="Template_Style_Common_Dialog.aspx">通用片段</a></li>
		</ul>
	</form>
</body>
</html>
