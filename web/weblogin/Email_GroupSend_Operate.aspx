<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Email_GroupSend_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>邮件群发</title>
	<script type="text/javascript" src="editor/fckeditor.js"></script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:Label ID="lblAdd" runat="server" Text="邮件群发" Font-Bold="true"></asp:Label>
		<table cellpadding="4">
			<tr><td align="right"><asp:Label ID="lblSendObject" runat="server" Text="发送对象："></asp:Label></td>
				<td><asp:RadioButtonList ID="rblSendObject" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblSendObject_SelectedIndexChanged"></asp:RadioButtonList></td></tr>
			<tr id="trUserList" runat="server"><td align="right"><asp:Label ID="lblUserList" runat="server" Text="会员："></asp:Label></td>
				<td><asp:ListBox ID="lbUserList" runat="server" SelectionMode="Multiple" Rows="8" Width="400"></asp:ListBox>
					<asp:Button ID="btnSelectAll" runat="server" Text="全选" OnClick="btnSelectAll_Click" CausesValidation="false" /></td></tr>
			<tr id="trEmailGroupList" runat="server" visible="false"><td align="right"><asp:Label ID="lblEmailGroup" runat="server" Text="邮件组："></asp:Label></td>
				<td><asp:ListBox ID="lbEmailGroupList" runat="server" SelectionMode="Multiple" Rows="8" Width="400"></asp:ListBox></td></tr>
			<tr id="trOrderUser" runat="server" visible="false"><td align="right"><asp:Label ID="lblOrderUser" runat="server" Text="订阅用户："></asp:Label></td>
				<td><asp:ListBox ID="lbOrderUser" runat="server" SelectionMode="Multiple" Rows="8" Width="400"></asp:ListBox></td></tr>
			<tr id="trUserGroup" runat="server" visible="false"><td align="right"><asp:Label ID="lblUserGroup" runat="server" Text="会员组："></asp:Label></td>
				<td><asp:ListBox ID="lbUserGroup" runat="server" SelectionMode="Multiple" Rows="8" Width="400"></asp:ListBox></td></tr>
			<tr><td align="right"><asp:Label ID="lblSelectContent" runat="server" Text="邮件内容："></asp:Label></td>
				<td><asp:DropDownList ID="ddlSelectContent" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSelectContent_SelectedIndexChanged"></asp:DropDownList></td></tr>
			<tr><td align="right"><cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="可用变量：{Web_User.Name} 会员名，{Web_User.TrueName} 姓名，{Web_User.Email} 邮箱" /><asp:Label ID="lblContent" runat="server" Text="正文："></asp:Label></td>
				<td><cc1:FCKeditor ID="FCKContent" runat="server" Width="500" Height="200"></cc1:FCKeditor></td></tr>
			<tr><td align="right"><asp:Label ID="lblTimeSend" runat="server" Text="定时发送："></asp:Label></td>
				<td><asp:CheckBox ID="cbIsTimeSend" runat="server" AutoPostBack="true" OnCheckedChanged="cbIsTimeSend_CheckedChanged" />
					每封间隔(毫秒)<cc1:NumberBox ID="intervalNum" runat="server" Text="0" Width="60"></cc1:NumberBox></td></tr>
			<tr id="trSendTime" runat="server" visible="false"><td align="right"><asp:Label ID="Label2" runat="server" Text="发送时间："></asp:Label></td>
				<td><asp:TextBox ID="txtSendTime" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtSendTime" ErrorMessage="请输入发送时间" Display="Dynamic"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtSendTime" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}( \d{1,2}:\d{1,2}(:\d{1,2})?)?$" ErrorMessage="格式如 2024-01-01 08:00" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSend" runat="server" Text="发送" OnClick="btnSend_Click" />
					<input id="Button1" runat="server" type="button" value="返回" onclick="history.back()" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
