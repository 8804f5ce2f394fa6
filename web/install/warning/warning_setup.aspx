<%@ Page Language="C#" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>商城尚未安装</title>
</head>
<body>
<div style="margin: 80px auto; width: 480px; padding: 20px; border: 1px solid #ddd; text-align: center; font-size: 14px;">
<h2>商城尚未安装</h2>
<p>没有找到安装完成的标记（install/install.lock），请先运行安装向导。</p>
<p><a href="<%= ResolveUrl("~/install/index.aspx") %>">开始安装</a></p>
</div>
</body>
</html>
