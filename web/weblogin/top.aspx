<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.top" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>top</title>
	<base target="main" />
</head>
<body style="margin:0;font-size:12px;background:#e8f0fb">
	<div style="padding:6px 10px;border-bottom:1px solid #c5d5ea">
		<strong>后台管理</strong> <span style="color:#666"><%= HttpUtility.HtmlEncode(version) %></span>
		&nbsp;&nbsp;管理员：<asp:Label ID="lblUserName" runat="server"></asp:Label>
		&nbsp;&nbsp;<a href="show.aspx">首页</a>
		| <a href="Tool_AdminDesktop_Operate.aspx">我的桌面</a>
		| <a href="Tool_ChangePassword_Manage.aspx">修改密码</a>
		| <a href="../" target="_blank">网站首页</a>
		| <a href="Login.aspx" target="_top">重新登录</a>
	</div>
	<div style="padding:4px 10px">快捷方式：
		<asp:Repeater ID="rpmenu" runat="server">
			<ItemTemplate><a href="<%# Eval("FilePath") %>"><%# Eval("Name") %></a></ItemTemplate>
			<SeparatorTemplate>&nbsp;|&nbsp;</SeparatorTemplate>
		</asp:Repeater>
	</div>
</body>
</html>
