<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_SearchKey_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>搜索关键字</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>搜索关键字</b>
		<table cellpadding="4">
			<tr><td align="right">关键字：</td>
				<td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td></tr>
			<tr><td align="right">搜索次数：</td>
				<td><asp:TextBox ID="txtCount" runat="server" Width="60"></asp:TextBox></td></tr>
			<tr><td align="right">类型：</td>
				<td><asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList></td></tr>
			<tr><td align="right">显示：</td>
				<td><asp:CheckBox ID="cbIsShow" runat="server" Text="在前台显示" Checked="true" /></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='System_SearchKey_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
