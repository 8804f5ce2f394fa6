<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Picture_Upload_Dialog" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>批量上传图片</title>
</head>
<body style="font-size:12px">
	<%-- 每次提交一个 Filedata 文件（jpg、gif），保存到模板图片类别 f 下；sys=1 时存为商品图片 --%>
	<form method="post" enctype="multipart/form-data" action="<%: Request.RawUrl %>" target="result">
		<p>上传到：<%: sys == "1" ? "商品图片" : "模板图片类别 " + FolderName %></p>
		<input type="file" name="Filedata" /> <input type="submit" value="上传" />
	</form>
	<iframe name="result" style="width:100%;height:40px;border:0"></iframe>
	<p><a href="<%: url %>" target="_top">返回图片管理</a></p>
</body>
</html>
