<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.NewMember.User_ShopCard_Payment" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<meta charset="utf-8" />
	<title>购物卡支付</title>
	<style type="text/css">body { font-size: 12px; } td { padding: 3px; }</style>
</head>
<body>
	<form id="form1" runat="server">
		<div><a href="../index.aspx">商城首页</a> | <a href="index.aspx">会员中心</a> | <a href="<%= strBackUrl %>">返回订单</a></div>
		<h3>购物卡支付</h3>
		<table>
			<tr><td>订单号：</td><td><asp:Label ID="lblOrderNumber" runat="server"></asp:Label></td></tr>
			<tr><td>应付金额：</td><td><asp:Label ID="lblTotalPrice" runat="server"></asp:Label> 元</td></tr>
			<tr><td>我的购物卡：</td><td><asp:DropDownList ID="ddlCardList" runat="server" onchange="var o=this.options[this.selectedIndex];document.getElementById('txtCardNumber').value=o.value==''?'':o.text;document.getElementById('txtPassword').value=o.value;"></asp:DropDownList></td></tr>
			<tr><td>购物卡号：</td><td><asp:TextBox ID="txtCardNumber" runat="server"></asp:TextBox></td></tr>
			<tr><td>购物卡密码：</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password"></asp:TextBox>
				<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPassword" ErrorMessage="请输入购物卡密码" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
			<tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="确认支付" OnClick="btnSubmit_Click" />
				<asp:Button ID="Button1" runat="server" Text="返回订单" CausesValidation="false" OnClick="Button1_Click" /></td></tr>
		</table>
		<asp:Label ID="lblSuccess" runat="server" Text="支付成功" Visible="false"></asp:Label>
		<asp:Label ID="lblChoice" runat="server" Text="请选择购物卡" Visible="false"></asp:Label>
		<asp:Label ID="lblMiss" runat="server" Text="购物卡号或密码不正确" Visible="false"></asp:Label>
		<asp:Label ID="lblCardNoFull" runat="server" Text="购物卡余额不足" Visible="false"></asp:Label>
		<asp:Label ID="lblIsLock" runat="server" Text="购物卡已被锁定" Visible="false"></asp:Label>
	</form>
</body>
</html>
