<%@ Page Language="C#" AutoEventWireup="true" Inherits="weblogin_Template_LabelView_Dialog" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>样式预览</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p>样式 <%: Request.QueryString["path"] %>/<%: Request.QueryString["txt"] %>（{部分:字段} 在页面里换成数据）：</p>
		<div style="border:1px solid #ccc;padding:8px"><asp:Label ID="lbContent" runat="server" /></div>
		<p><input type="button" value="关闭" onclick="window.close()" /></p>
	</form>
</body>
</html>
