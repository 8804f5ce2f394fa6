<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>欢迎</title>
</head>
<body style="font-size:14px">
	<div style="margin:60px auto;width:420px;text-align:center">
		<h3>欢迎使用后台管理系统</h3>
		<p>请从左边的菜单选择要管理的项目。</p>
	</div>
</body>
</html>
