<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Edit_Payment" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>修改支付方式</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有支付方式">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="radio" name="pay" value='<%# Eval("DllName") %>' onclick="document.getElementById('CheckedIDS').value=this.value;" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="支付方式" />
				<asp:BoundField DataField="Description" HeaderText="说明" />
			</Columns>
		</cc1:BrineRioGridView>
		<p><asp:LinkButton ID="btnSelect" runat="server" Text="确定" OnClick="btnSelect_Click" /></p>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="ControlID" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
	</form>
</body>
</html>
