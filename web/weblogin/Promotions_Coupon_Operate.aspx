<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_Coupon_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>生成优惠券</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3>生成优惠券 <asp:HyperLink ID="lblReturn" runat="server" Text="返回列表" Font-Size="12px" /></h3>
		<table cellpadding="4">
			<tr><td align="right">名称：</td>
				<td><asp:TextBox ID="txtName" runat="server" Width="240" />
					<cc2:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" ErrorMessage="请输入名称" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td align="right">优惠金额：</td><td><cc1:NumberBox ID="txtMinusPrice" runat="server" Width="80" Text="0" /> 元</td></tr>
			<tr><td align="right">最低消费：</td><td><cc1:NumberBox ID="txtNeedPrice" runat="server" Width="80" Text="0" /> 元（订单满这个金额才能用）</td></tr>
			<tr><td align="right">数量：</td><td><cc1:NumberBox ID="txtCount" runat="server" Width="80" Text="1" /> 张</td></tr>
			<tr><td align="right">开始时间：</td><td><asp:TextBox ID="txtStartDate" runat="server" /> 如 2024-01-01</td></tr>
			<tr><td align="right">结束时间：</td><td><asp:TextBox ID="txtEndDate" runat="server" /></td></tr>
			<tr><td align="right">状态：</td>
				<td><asp:RadioButtonList ID="rblActvice" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
					<asp:ListItem Value="1" Text="启用" Selected="True" /><asp:ListItem Value="0" Text="禁用" /></asp:RadioButtonList></td></tr>
			<tr><td align="right" valign="top">会员组：</td>
				<td><asp:ListBox ID="lstUserGroup" runat="server" SelectionMode="Multiple" Rows="4" /> 不选则所有会员可用</td></tr>
			<tr><td align="right" valign="top">限用商品：</td>
				<td><cc1:SelectListBox ID="slbProductID" runat="server" Width="560px" CategoryHeaderText="商品分类：" SrcHeaderText="可选商品" DescHeaderText="已选商品" /> 不选则所有商品可用</td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnAdd" runat="server" Text="生成" OnClick="btnAdd_Click" />
					<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
