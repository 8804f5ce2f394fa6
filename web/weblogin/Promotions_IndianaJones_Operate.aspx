<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_IndianaJones_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>夺宝</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加夺宝" /><asp:Label ID="lblEdit" runat="server" Text="修改夺宝" />
			<a href="Promotions_IndianaJones_Manage.aspx" style="font-size:12px"><asp:Label ID="lblReturn" runat="server" Text="返回列表" /></a></h3>
		<asp:Panel ID="PanelShow" runat="server">
		<table id="OperateTable" runat="server" cellpadding="4">
			<tr><td align="right"><asp:Label ID="Label1" runat="server" Text="名称：" /></td>
				<td><asp:TextBox ID="txtName" runat="server" Width="240" />
					<cc2:RequiredFieldValidator ID="revName" runat="server" ControlToValidate="txtName" ErrorMessage="请输入名称" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label2" runat="server" Text="大图：" /></td><td><cc1:ImageBox ID="imgSrcDetail" runat="server" BoxWidth="260px" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label3" runat="server" Text="小图：" /></td><td><cc1:ImageBox ID="imgSrcList" runat="server" BoxWidth="260px" />
				<cc1:HelpCtrl ID="HelpCtrl5" runat="server" ImageURL="images/help.gif" Header="小图" Text="夺宝列表显示的图片" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label4" runat="server" Text="商品：" /></td>
				<td><asp:DropDownList ID="ddlProduct" runat="server"><asp:ListItem Value="-1" Text="请选择" /></asp:DropDownList>
					<asp:TextBox ID="txtProductName" runat="server" Width="120" />
					<asp:Button ID="btnProduct" runat="server" Text="查找" OnClick="btnProduct_Click" CausesValidation="false" />
					<cc1:HelpCtrl ID="HelpCtrl6" runat="server" ImageURL="images/help.gif" Header="商品" Text="输入名称查找商品" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label6" runat="server" Text="开始时间：" /></td>
				<td><asp:TextBox ID="txtStartDate" runat="server" /> 如 2024-01-01 10:00:00
					<cc2:RegularExpressionValidator ID="revStartDate" runat="server" ControlToValidate="txtStartDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}( \d{1,2}:\d{1,2}(:\d{1,2})?)?$" ErrorMessage="时间格式不对" Display="Dynamic" ForeColor="Red" />
					<cc1:HelpCtrl ID="HelpCtrl7" runat="server" ImageURL="images/help.gif" Header="开始时间" Text="开始出价的时间" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label10" runat="server" Text="结束时间：" /></td>
				<td><asp:TextBox ID="txtEndDate" runat="server" />
					<cc2:RegularExpressionValidator ID="revEndDate" runat="server" ControlToValidate="txtEndDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}( \d{1,2}:\d{1,2}(:\d{1,2})?)?$" ErrorMessage="时间格式不对" Display="Dynamic" ForeColor="Red" />
					<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="结束时间" Text="到这个时间结束" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label8" runat="server" Text="最低价：" /></td><td><cc1:NumberBox ID="txtMinPrice" runat="server" Width="80" Text="0" />
				<cc1:HelpCtrl ID="HelpCtrl4" runat="server" ImageURL="images/help.gif" Header="最低价" Text="出价不能低于这个价" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label7" runat="server" Text="最高价：" /></td><td><cc1:NumberBox ID="txtMaxPrice" runat="server" Width="80" Text="0" />
				<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="最高价" Text="出价不能高于这个价" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label9" runat="server" Text="成交上限：" /></td><td><cc1:NumberBox ID="txtFinalMaxPrice" runat="server" Width="80" Text="0" />
				<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Header="成交上限" Text="成交价最高到这个价" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label11" runat="server" Text="积分：" /></td><td><cc1:NumberBox ID="txtScore" runat="server" Width="80" Text="0" /> 每次出价扣的积分</td></tr>
			<tr><td align="right" valign="top"><asp:Label ID="Label12" runat="server" Text="说明：" /></td>
				<td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="4" Columns="50" />
					<cc2:RegularExpressionValidator ID="revDescription" runat="server" ControlToValidate="txtDescription" ValidationExpression="^[\s\S]{0,1000}$" ErrorMessage="不能超过1000字" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
					<asp:Button ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" />
					<input id="iptReset" type="reset" value="重置" runat="server" />
					<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" /></td></tr>
		</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="IsEdit" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
