<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_RegFields_Operate" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>注册字段编辑</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<div style="padding:6px;font-weight:bold">注册字段 <a href="User_RegFields_Manage.aspx">返回列表</a></div>
		<table cellpadding="4">
			<tr><td>字段名称</td><td><asp:TextBox ID="txtFieldName" runat="server" /></td></tr>
			<tr><td>说明</td><td><asp:TextBox ID="txtDescription" runat="server" Width="300" /></td></tr>
			<tr><td>必填</td><td><asp:DropDownList ID="ddlIsNeed" runat="server"><asp:ListItem Value="0">非必填</asp:ListItem><asp:ListItem Value="1">必填</asp:ListItem><asp:ListItem Value="2">必填</asp:ListItem></asp:DropDownList></td></tr>
			<tr><td>类型</td><td><asp:DropDownList ID="ddlInputType" runat="server"><asp:ListItem Value="0">文本输入框</asp:ListItem><asp:ListItem Value="1">数字输入框</asp:ListItem><asp:ListItem Value="2">单选框</asp:ListItem><asp:ListItem Value="3">复选框</asp:ListItem><asp:ListItem Value="4">下拉选择</asp:ListItem><asp:ListItem Value="5">日期选择</asp:ListItem></asp:DropDownList></td></tr>
			<tr><td>可选值</td><td><asp:TextBox ID="txtInputValue" runat="server" Width="300" /> 多个值用 | 隔开</td></tr>
			<tr><td>显示</td><td><asp:DropDownList ID="ddlIsShow" runat="server"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:DropDownList></td></tr>
			<tr><td>序号</td><td><cc1:NumberBox ID="txtOrderID" runat="server" Text="0" /></td></tr>
			<tr><td></td><td><asp:Button ID="btnAddSubmit" runat="server" Text="保存" OnClick="btnAddSubmit_Click" /></td></tr>
		</table>
		<asp:HiddenField ID="IsEdit" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
