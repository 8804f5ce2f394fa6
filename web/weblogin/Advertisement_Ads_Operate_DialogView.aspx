<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Advertisement_Ads_Operate_DialogView" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>广告预览</title>
</head>
<body style="font-size:12px">
	<script type="text/javascript" src="http://<%= url %><%= weburl %>template/<%= path %>/Show/<%= HttpUtility.UrlEncode(Request.QueryString["mark"] ?? "") %>.js"></script>
</body>
</html>
