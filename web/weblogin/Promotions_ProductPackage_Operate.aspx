<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_ProductPackage_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>商品包装</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加包装" /><asp:Label ID="lblEdit" runat="server" Text="修改包装" />
			<asp:HyperLink ID="lkReturn" runat="server" Text="返回列表" Font-Size="12px" /></h3>
		<table cellpadding="4">
			<tr><td align="right">名称：</td>
				<td><asp:TextBox ID="txtName" runat="server" Width="240" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" ErrorMessage="请输入名称" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td align="right">大图：</td><td><cc1:ImageBox ID="imgSrcDetail" runat="server" BoxWidth="260px" /></td></tr>
			<tr><td align="right">小图：</td><td><cc1:ImageBox ID="imgSrcList" runat="server" BoxWidth="260px" /></td></tr>
			<tr><td align="right">价格：</td><td><cc1:NumberBox ID="txtPrice" runat="server" Width="80" Text="0" /> 元</td></tr>
			<tr><td align="right">免费额度：</td><td><cc1:NumberBox ID="txtFreePrice" runat="server" Width="80" Text="0" /> 元（订单满这个金额免费）</td></tr>
			<tr><td align="right">说明：</td>
				<td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="40" />
					<cc2:RegularExpressionValidator ID="revDescription" runat="server" ControlToValidate="txtDescription" ValidationExpression="^[\s\S]{0,500}$" ErrorMessage="不能超过500字" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td></td>
				<td><asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
					<asp:LinkButton ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" />
					<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" /></td></tr>
		</table>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="IsEdit" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
