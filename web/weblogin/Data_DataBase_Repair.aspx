<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Data_DataBase_Repair" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>数据库修复</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<table cellpadding="4">
			<tr>
				<td>检查各表的自增列和主键，缺少的补上。</td>
			</tr>
			<tr>
				<td><asp:Button ID="btnRepair" runat="server" Text="开始修复" OnClick="btnRepair_Click" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblRepair" runat="server" ForeColor="Red" /></td>
			</tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
