<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_GreetingCard_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>贺卡</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加贺卡" /><asp:Label ID="lblEdit" runat="server" Text="修改贺卡" />
			<a id="btnReturn" runat="server" style="font-size:12px">返回列表</a></h3>
		<asp:Panel ID="PanelShow" runat="server">
		<table id="OperateTable" runat="server" cellpadding="4">
			<tr><td align="right"><asp:Label ID="Label1" runat="server" Text="名称：" /></td>
				<td><asp:TextBox ID="txtName" runat="server" Width="240" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" ErrorMessage="请输入名称" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label2" runat="server" Text="大图：" /></td><td><cc1:ImageBox ID="imgSrcDetail" runat="server" BoxWidth="260px" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label3" runat="server" Text="小图：" /></td><td><cc1:ImageBox ID="imgSrcList" runat="server" BoxWidth="260px" />
				<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="小图" Text="结算页显示的图片" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label9" runat="server" Text="价格：" /></td><td><cc1:NumberBox ID="txtPrice" runat="server" Width="80" Text="0" /> 元
				<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Header="价格" Text="加到订单里的费用" /></td></tr>
			<tr><td align="right"><asp:Label ID="Label11" runat="server" Text="免费额度：" /></td><td><cc1:NumberBox ID="txtFreePrice" runat="server" Width="80" Text="0" /> 元（订单满这个金额免费）</td></tr>
			<tr><td align="right"><asp:Label ID="Label12" runat="server" Text="说明：" /></td>
				<td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="40" />
					<cc2:RegularExpressionValidator ID="revDescription" runat="server" ControlToValidate="txtDescription" ValidationExpression="^[\s\S]{0,500}$" ErrorMessage="不能超过500字" Display="Dynamic" ForeColor="Red" /></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
					<asp:Button ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" />
					<input id="iptReset" type="reset" value="重置" runat="server" />
					<asp:Button ID="Button1" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" /></td></tr>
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
