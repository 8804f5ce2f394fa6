<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_UserScore_Operate" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>积分编辑</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<div style="padding:6px;font-weight:bold"><asp:Label ID="lblPageTitle" runat="server" Text="调整积分" /></div>
		<asp:Panel ID="PanelShow" runat="server">
			<table cellpadding="4">
				<tr><td><asp:Label ID="Label1" runat="server" Text="会员名" /></td><td><asp:Label ID="lblName" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label5" runat="server" Text="当前积分" /></td><td><asp:Label ID="txtOldScore" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label6" runat="server" Text="操作" /></td>
					<td><asp:DropDownList ID="ddlIsOut" runat="server"><asp:ListItem Value="0">增加</asp:ListItem><asp:ListItem Value="1">扣除</asp:ListItem></asp:DropDownList>
						<cc1:NumberBox ID="txtScore" runat="server" Text="0" /></td></tr>
				<tr><td><asp:Label ID="Label7" runat="server" Text="说明" /></td>
					<td><asp:TextBox ID="txtDescription" runat="server" Width="300" />
						<cc2:RegularExpressionValidator ID="revDescription" runat="server" ControlToValidate="txtDescription" ValidationExpression="[\s\S]{0,200}" Text="最多200字" Display="Dynamic" ForeColor="Red" /></td></tr>
				<tr><td></td><td><asp:Button ID="btnAddSubmit" runat="server" Text="确定" OnClick="btnAddSubmit_Click" />
					<input id="iptReset" runat="server" type="reset" value="重置" />
					<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" /></td></tr>
			</table>
			<div style="padding:6px"><asp:Label ID="Label8" runat="server" Text="积分记录" /></div>
			<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有积分记录">
				<Columns>
					<asp:BoundField DataField="OperateType" HeaderText="类型" />
					<asp:BoundField DataField="OldScore" HeaderText="原积分" />
					<asp:BoundField DataField="Sum" HeaderText="数量" />
					<asp:BoundField DataField="Description" HeaderText="说明" />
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
