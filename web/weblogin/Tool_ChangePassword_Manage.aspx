<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Tool_ChangePassword_Manage" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>修改密码</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<asp:Panel ID="PanelShow" runat="server">
			<table cellpadding="4">
				<tr>
					<td>旧密码</td>
					<td><asp:TextBox ID="txtOldPass" runat="server" TextMode="Password"></asp:TextBox>
						<cc2:CustomValidator ID="cvOldPass" runat="server" ControlToValidate="txtOldPass" ValidateEmptyText="true" OnServerValidate="ValidateTextBox" Display="Dynamic" ForeColor="Red"></cc2:CustomValidator></td>
				</tr>
				<tr>
					<td>新密码</td>
					<td><asp:TextBox ID="txtPass01" runat="server" TextMode="Password"></asp:TextBox>
						<cc2:CustomValidator ID="cvPass01" runat="server" ControlToValidate="txtPass01" ValidateEmptyText="true" OnServerValidate="ValidatePass" Display="Dynamic" ForeColor="Red" Text="必须输入新密码!"></cc2:CustomValidator></td>
				</tr>
				<tr>
					<td>确认新密码</td>
					<td><asp:TextBox ID="txtPass02" runat="server" TextMode="Password"></asp:TextBox>
						<cc2:CustomValidator ID="cvPass02" runat="server" ControlToValidate="txtPass02" ValidateEmptyText="true" OnServerValidate="ValidatePass" Display="Dynamic" ForeColor="Red" Text="必须再次输入新密码!"></cc2:CustomValidator>
						<cc2:CustomValidator ID="cvPassEquls" runat="server" OnServerValidate="cvPassEquls_ServerValidate" Display="Dynamic" ForeColor="Red" Text="两次输入的密码不一致!"></cc2:CustomValidator></td>
				</tr>
				<tr>
					<td></td>
					<td><asp:Button ID="btnOK" runat="server" Text="确定" OnClick="btnOK_Click" /></td>
				</tr>
			</table>
		</asp:Panel>
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
