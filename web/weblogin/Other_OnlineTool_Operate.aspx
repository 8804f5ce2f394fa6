<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Other_OnlineTool_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>在线客服</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>在线客服</b>
		<table cellpadding="4">
			<tr><td align="right">名称：</td>
				<td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">类型：</td>
				<td><asp:DropDownList ID="ddlToolType" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right">号码：</td>
				<td><asp:TextBox ID="txtToolNumber" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">启用：</td>
				<td><asp:CheckBox ID="cbIsAct" runat="server" Checked="true" /></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='Other_OnlineTool_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
