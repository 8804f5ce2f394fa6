<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_Html_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>静态页发布</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<table cellpadding="4">
			<tr>
				<td><asp:Label ID="lblTitleAdd" runat="server" Text="静态页发布" Font-Bold="true" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="Status" runat="server" Text="先统计发布队列里要发布的页面。" /></td>
			</tr>
			<tr>
				<td><asp:Button ID="CreateBtn" runat="server" Text="统计页面" OnClick="CreateBtn_Click" />
					<asp:Button ID="CancelBtn" runat="server" Text="开始发布" OnClick="CancelBtn_Click" Visible="false" /></td>
			</tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
