<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_Freeze_Operate" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>冻结编辑</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<div style="padding:6px;font-weight:bold"><asp:Label ID="lblPageTitle" runat="server" Text="冻结资金和积分" /> <a href="User_User_Manage.aspx">返回会员列表</a></div>
		<asp:Panel ID="PanelShow" runat="server">
			<table cellpadding="4">
				<tr><td><asp:Label ID="Label1" runat="server" Text="会员名" /></td><td><asp:Label ID="lblName" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label3" runat="server" Text="卡内余额" /></td><td><asp:Label ID="lblPrice" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label2" runat="server" Text="已冻结资金" /></td>
					<td><asp:Label ID="lblFrozenDeposit" runat="server" />
						<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Header="冻结资金" Text="冻结后这部分余额不能使用" /></td></tr>
				<tr><td><asp:Label ID="Label4" runat="server" Text="资金" /></td>
					<td><asp:DropDownList ID="ddlFrozenDeposit" runat="server"><asp:ListItem Value="1">冻结</asp:ListItem><asp:ListItem Value="-1">解冻</asp:ListItem></asp:DropDownList>
						<cc1:NumberBox ID="txtFrozenDeposit" runat="server" Text="0" />
						<asp:Button ID="btnFrozenDeposit" runat="server" Text="确定" OnClick="btnFrozenDeposit_Click" /></td></tr>
				<tr><td><asp:Label ID="Label5" runat="server" Text="当前积分" /></td><td><asp:Label ID="txtScore" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label9" runat="server" Text="已冻结积分" /></td>
					<td><asp:Label ID="lblFrozenScore" runat="server" />
						<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="冻结积分" Text="冻结后这部分积分不能使用" /></td></tr>
				<tr><td><asp:Label ID="Label6" runat="server" Text="积分" /></td>
					<td><asp:DropDownList ID="ddlFrozenScore" runat="server"><asp:ListItem Value="1">冻结</asp:ListItem><asp:ListItem Value="-1">解冻</asp:ListItem></asp:DropDownList>
						<cc1:NumberBox ID="txtFrozenScore" runat="server" Text="0" />
						<asp:Button ID="btnFrozenScore" runat="server" Text="确定" OnClick="btnFrozenScore_Click" /></td></tr>
				<tr><td><asp:Label ID="Label7" runat="server" Text="原因" /></td>
					<td><asp:TextBox ID="txtCausation" runat="server" Width="300" />
						<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="原因" Text="写入冻结记录" /></td></tr>
			</table>
			<div style="padding:6px"><asp:Label ID="Label8" runat="server" Text="冻结记录" /></div>
			<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有冻结记录">
				<Columns>
					<asp:BoundField DataField="Date" HeaderText="时间" />
					<asp:BoundField DataField="FrozenDeposit" HeaderText="冻结资金" />
					<asp:BoundField DataField="FrozenScore" HeaderText="冻结积分" />
					<asp:BoundField DataField="Causation" HeaderText="原因" />
				</Columns>
			</cc1:BrineRioGridView>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
