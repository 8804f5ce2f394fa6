<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.NewMember.User_Address_Operate" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>收货地址</title>
	<style type="text/css">body { font-size: 12px; } td { padding: 3px; }</style>
</head>
<body>
	<form id="form1" runat="server">
		<div>
			<a href="../index.aspx">商城首页</a> | <a href="index.aspx">会员中心</a> | <a href="User_Address_Manage.aspx">收货地址</a> | <a href="User_UserOrder_Manage.aspx?OrderStatus=0">待付款订单</a> (<%= NonPayCount %>) | <a href="User_Message_Manage.aspx">站内短信</a> (<%= InBox %>)
			&nbsp;
			<asp:DropDownList ID="ddlType" runat="server">
				<asp:ListItem Value="p">商品</asp:ListItem>
				<asp:ListItem Value="a">文章</asp:ListItem>
				<asp:ListItem Value="s">发货单</asp:ListItem>
			</asp:DropDownList>
			<asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
			<asp:ImageButton ID="btnSearch" runat="server" ImageUrl="images/search.gif" AlternateText="搜索" CausesValidation="false" OnClick="btnSearch_Click" />
		</div>
		<h3>收货地址</h3>
		<table>
			<tr><td>收货人：</td><td><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
				<cc2:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" ErrorMessage="请填写收货人" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
			<tr><td>称呼：</td><td><asp:RadioButtonList ID="rblNickName" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
				<asp:ListItem Value="1" Selected="True">先生</asp:ListItem><asp:ListItem Value="2">女士</asp:ListItem><asp:ListItem Value="0">保密</asp:ListItem></asp:RadioButtonList></td></tr>
			<tr><td>电子邮件：</td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox>
				<cc2:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="请填写电子邮件" Display="Dynamic"></cc2:RequiredFieldValidator>
				<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmail" ValidationExpression="\S+@\S+\.\S+" ErrorMessage="电子邮件格式不对" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
			<tr><td>所在地区：</td><td><cc1:AreaBox ID="ddlAreaID" runat="server" /></td></tr>
			<tr><td>详细地址：</td><td><asp:TextBox ID="txtAddress" runat="server" Width="300"></asp:TextBox>
				<cc2:RequiredFieldValidator ID="rfvAddress" runat="server" ControlToValidate="txtAddress" ErrorMessage="请填写地址" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
			<asp:Repeater ID="rptUserFields" runat="server">
				<ItemTemplate><tr><td><%# Eval("Name") %>：</td><td><%# Eval("Value") %></td></tr></ItemTemplate>
			</asp:Repeater>
			<tr><td>邮编：</td><td><asp:TextBox ID="txtPostCode" runat="server"></asp:TextBox>
				<cc2:RegularExpressionValidator ID="revPostCode" runat="server" ControlToValidate="txtPostCode" ValidationExpression="\d{6}" ErrorMessage="邮编为6位数字" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
			<tr><td>电话：</td><td><asp:TextBox ID="txtTel" runat="server"></asp:TextBox>
				<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtTel" ValidationExpression="[\d\-]+" ErrorMessage="电话格式不对" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
			<tr><td>手机：</td><td><asp:TextBox ID="txtMoblie" runat="server"></asp:TextBox>
				<cc2:RequiredFieldValidator ID="rfvMoblie" runat="server" ControlToValidate="txtMoblie" ErrorMessage="请填写手机" Display="Dynamic"></cc2:RequiredFieldValidator>
				<cc2:RegularExpressionValidator ID="txtPhone1" runat="server" ControlToValidate="txtMoblie" ValidationExpression="\d{11}" ErrorMessage="手机为11位数字" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
			<tr><td></td><td><asp:Button ID="btnComfirm" runat="server" Text="保存" OnClick="btnComfirm_Click" /> <a href="User_Address_Manage.aspx">返回</a></td></tr>
		</table>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="IsEdit" runat="server" />
		<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	</form>
</body>
</html>
