<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_View_Dailog_New" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>修改订单价格</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<table cellpadding="4">
			<tr><td>订单号</td><td><asp:Label ID="lblNumber" runat="server" /></td></tr>
			<tr><td>原价格</td><td><asp:Label ID="lblOldPrice" runat="server" /></td></tr>
			<tr><td>新价格</td><td><cc1:NumberBox ID="txtNewPrice" runat="server" />
				<cc2:RequiredFieldValidator ID="rfvNewPrice" runat="server" ControlToValidate="txtNewPrice" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入新价格" /></td></tr>
			<tr><td>说明</td><td><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
			<tr><td></td><td><asp:Button ID="btnOK" runat="server" Text="确定" OnClick="btnOK_Click" />
				<asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" CausesValidation="false" /></td></tr>
		</table>
	</form>
</body>
</html>
