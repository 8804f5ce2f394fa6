<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Edit_RecvInfo" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>修改收货信息</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="修改收货信息" /></h3>
		<div id="content1" runat="server">
		<p><asp:Label ID="lblUserAddress" runat="server" Text="会员地址簿" />
			<asp:RadioButtonList ID="ddlUserAdress" runat="server" RepeatLayout="Flow" />
			<asp:Button ID="btnSelect" runat="server" Text="使用此地址" OnClick="btnSelect_Click" CausesValidation="false" /></p>
		<table cellpadding="3">
			<tr><td><asp:Label ID="Label1" runat="server" Text="收货人" /></td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label2" runat="server" Text="称呼" /></td><td><asp:RadioButtonList ID="rblNickName" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal">
				<asp:ListItem Value="0">保密</asp:ListItem><asp:ListItem Value="1">先生</asp:ListItem><asp:ListItem Value="2">女士</asp:ListItem></asp:RadioButtonList></td></tr>
			<tr><td><asp:Label ID="Label8" runat="server" Text="邮箱" /></td><td><asp:TextBox ID="txtEmail" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label7" runat="server" Text="地址" /></td><td><asp:TextBox ID="txtAddress" runat="server" Width="300" /></td></tr>
			<tr><td><asp:Label ID="Label6" runat="server" Text="邮编" /></td><td><asp:TextBox ID="txtPostCode" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label5" runat="server" Text="电话" /></td><td><asp:TextBox ID="txtTel" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label10" runat="server" Text="手机" /></td><td><asp:TextBox ID="txtMoblie" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label9" runat="server" Text="标志建筑" /></td><td><asp:TextBox ID="txtFlag" runat="server" /></td></tr>
		</table>
		</div>
		<p><asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnPrevPage_Click" CausesValidation="false" />
			<asp:Button ID="btnOK" runat="server" Text="确定" OnClick="btnNextPage_Click" /></p>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<cc1:ActiveControl ID="ActiveControl" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
