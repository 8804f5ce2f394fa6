<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.NewMember.User_SelectPay_Dialog" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>选择支付方式</title>
	<style type="text/css">body { font-size: 12px; } td, th { padding: 3px; }</style>
	<script type="text/javascript" src="../weblogin/js/admin.js"></script>
</head>
<body>
	<form id="form1" runat="server">
		<h3>选择支付方式</h3>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" AutoGenerateColumns="false">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="radio" name="pay" value='<%# Eval("DllName") %>' onclick="document.getElementById('CheckedIDS').value=this.value" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="支付方式" />
				<asp:BoundField DataField="Description" HeaderText="说明" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<p><asp:LinkButton ID="btnSelect" runat="server" OnClick="btnSelect_Click">确定</asp:LinkButton> <a href="javascript:window.close()">关闭</a></p>
	</form>
</body>
</html>
