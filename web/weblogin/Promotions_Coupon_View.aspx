<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_Coupon_View" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>优惠券</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3>查看优惠券 <asp:HyperLink ID="lblReturn" runat="server" Text="返回列表" Font-Size="12px" /></h3>
		<table cellpadding="4">
			<tr><td align="right">券号：</td><td><asp:Label ID="lblNumber" runat="server" /></td></tr>
			<tr><td align="right">会员：</td><td><asp:Label ID="lblUserName" runat="server" /></td></tr>
			<tr><td align="right">状态：</td><td><asp:Label ID="lblIsActived" runat="server" /> <asp:Label ID="lblIsDistribution" runat="server" /></td></tr>
			<tr><td align="right">名称：</td><td><asp:TextBox ID="txtName" runat="server" ReadOnly="true" Width="240" /></td></tr>
			<tr><td align="right">优惠金额：</td><td><asp:Label ID="txtMinusPrice" runat="server" /></td></tr>
			<tr><td align="right">最低消费：</td><td><asp:Label ID="txtNeedPrice" runat="server" /></td></tr>
			<tr><td align="right">数量：</td><td><asp:TextBox ID="txtCount" runat="server" ReadOnly="true" Width="80" /></td></tr>
			<tr><td align="right">有效期：</td><td><asp:Label ID="txtDateFormTo" runat="server" /></td></tr>
			<tr><td align="right">会员组：</td><td><asp:Label ID="lstUserGroup" runat="server" /></td></tr>
			<tr><td align="right" valign="top">限用商品：</td><td><asp:ListBox ID="lstProduct" runat="server" Rows="5" Width="240" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
