<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Tool_AdminDesktop_Operate" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>我的桌面</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<asp:Panel ID="PanelShow" runat="server">
			<table cellpadding="4" width="100%">
				<tr>
					<td width="120" valign="top"><asp:Label ID="lblPageAdd" runat="server" Text="桌面快捷方式"></asp:Label></td>
					<td>
						<asp:Button ID="btnSelectAll" runat="server" Text="全选" OnClick="btnSelectAll_Click" />
						<asp:Button ID="btnSelectNoAll" runat="server" Text="全不选" OnClick="btnSelectNoAll_Click" />
						<asp:CheckBoxList ID="chkPageAdd" runat="server" RepeatColumns="4" RepeatDirection="Horizontal"></asp:CheckBoxList>
					</td>
				</tr>
				<tr>
					<td></td>
					<td>
						<asp:Button ID="btnAddSubmit" runat="server" Text="保存" OnClick="btnAddSubmit_Click" />
						<input id="iptReset" type="reset" value="重置" runat="server" />
					</td>
				</tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
