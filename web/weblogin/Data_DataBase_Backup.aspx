<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Data_DataBase_Backup" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>数据库备份</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<table cellpadding="4">
			<tr>
				<td>把数据库备份成 SQL 脚本文件，并打成压缩包。</td>
			</tr>
			<tr>
				<td><asp:Button ID="btnBackUp" runat="server" Text="开始备份" OnClick="btnBackUp_Click" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblResult" runat="server" Visible="false" /></td>
			</tr>
		</table>
		<asp:Label ID="lblBakText2" runat="server" Visible="false" Text="备份成功！<br/>" />
		<asp:Label ID="lblBakText" runat="server" Visible="false" Text="备份文件" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
