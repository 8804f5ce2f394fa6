<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_UserCard_Operate" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>生成卡片</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<div style="padding:6px;font-weight:bold"><asp:Label ID="lblPageTitle01" runat="server" Text="生成" /><asp:Label ID="lblPageTitle02" runat="server" />
			<asp:Label ID="Label6" runat="server" /> <a id="btnRetrun" runat="server">返回列表</a></div>
		<asp:Panel ID="PanelShow" runat="server">
			<table cellpadding="4">
				<tr><td><asp:Label ID="Label1" runat="server" Text="面值" /></td><td><cc1:NumberBox ID="txtPrice" runat="server" Text="0" /></td></tr>
				<tr><td><asp:Label ID="Label2" runat="server" Text="数量" /></td>
					<td><cc1:NumberBox ID="txtDispenseCount" runat="server" Text="1" />
						<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="数量" Text="一次生成的张数" /></td></tr>
				<tr><td><asp:Label ID="Label3" runat="server" Text="到期日期" /></td>
					<td><asp:TextBox ID="txtEndDate" runat="server" />
						<cc2:RegularExpressionValidator ID="revEndDate" runat="server" ControlToValidate="txtEndDate" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" Text="日期格式如2025-01-01" Display="Dynamic" ForeColor="Red" />
						<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="到期日期" Text="过期的卡不能使用" /></td></tr>
				<tr><td><asp:Label ID="Label4" runat="server" Text="卡号规则" /></td>
					<td><asp:TextBox ID="txtNum01" runat="server" Width="50" /> <asp:TextBox ID="txtNum02" runat="server" Width="50" /> <asp:TextBox ID="txtNum03" runat="server" Width="30" /> <asp:TextBox ID="txtNum04" runat="server" Width="30" />
						<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Header="卡号规则" Text="前缀、中段，再加起始序号和步长" /></td></tr>
				<tr><td><asp:Label ID="Label9" runat="server" Text="批次" /></td><td><asp:TextBox ID="txtDispenseOrder" runat="server" Width="50" /></td></tr>
				<tr><td><asp:Label ID="Label5" runat="server" /></td><td><asp:Button ID="btnAddSubmit" runat="server" Text="生成" OnClick="btnAddSubmit_Click" />
					<input id="iptReset" runat="server" type="reset" value="重置" />
					<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<cc1:ClientScriptBox ID="JsAlert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
