<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_Payment_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>支付方式设置</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:Label ID="lblList" runat="server" Text="支付方式设置" Font-Bold="true"></asp:Label>
		<table id="OperateTable" runat="server" cellpadding="4">
			<tr>
				<td align="right"><asp:Label ID="Label1" runat="server" Text="名称："></asp:Label></td>
				<td><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtName" ErrorMessage="请输入名称" Display="Dynamic"></cc2:RequiredFieldValidator></td>
			</tr>
			<tr>
				<td align="right"><cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="顾客选择支付方式时看到的说明" /><asp:Label ID="Label2" runat="server" Text="说明："></asp:Label></td>
				<td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="4" Columns="50"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtDescription" ErrorMessage="请输入说明" Display="Dynamic"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtDescription" ValidationExpression="^[\s\S]{0,1000}$" ErrorMessage="说明太长" Display="Dynamic"></cc2:RegularExpressionValidator></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="lbldefault" runat="server" Text="默认说明："></asp:Label></td>
				<td><asp:Label ID="lbldefaultcontent" runat="server"></asp:Label></td>
			</tr>
			<tr>
				<td></td>
				<td><asp:Button ID="btnAdd" runat="server" Text="保存" OnClick="btnAdd_Click" />
					<asp:Button ID="btnEdit" runat="server" Text="保存" OnClick="btnEdit_Click" Visible="false" />
					<input id="iptReset" runat="server" type="reset" value="重置" />
					<input id="Button1" runat="server" type="button" value="返回" onclick="location.href='System_Payment_Manage.aspx'" /></td>
			</tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
