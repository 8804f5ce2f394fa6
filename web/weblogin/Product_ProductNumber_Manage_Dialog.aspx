<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_ProductNumber_Manage_Dialog" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>生成商品编号</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblEdit" runat="server" Text="生成商品编号"></asp:Label></h3>
		<table id="table00" runat="server" cellpadding="4">
			<tr><td><asp:Label ID="lblType" runat="server" Text="生成方式"></asp:Label></td>
				<td><asp:DropDownList ID="ddlRuleType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRuleType_SelectedIndexChanged"></asp:DropDownList></td></tr>
			<tr id="pRule1" runat="server"><td><asp:Label ID="lblRule" runat="server" Text="编号规则"></asp:Label></td>
				<td><asp:Panel ID="pRule" runat="server"></asp:Panel></td></tr>
			<tr id="trErrShow" runat="server" visible="false"><td></td><td><asp:Label ID="lblErrShow" runat="server" ForeColor="Red" Text="请至少选择一项规则"></asp:Label></td></tr>
			<tr><td></td><td><asp:Button ID="btnConfirm" runat="server" Text="生成" OnClick="btnConfirm_Click" />
				<input id="CheckBoxID" type="checkbox" runat="server" style="display:none" />
				<asp:HiddenField ID="CheckedIDS" runat="server" /></td></tr>
		</table>
		<p>生成的编号：<span id="newNumber"></span></p>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
		<script type="text/javascript">
			// 把生成的编号写回打开本窗口的商品表单
			function ttest() {
				var v = document.getElementById('CheckBoxID').value, m = /[?&]box=([^&]*)/.exec(location.search);
				document.getElementById('newNumber').innerHTML = v;
				if (window.opener && m) { window.opener.document.getElementById(m[1]).value = v; window.close(); }
			}
			<%= jsstr %>
		</script>
	</form>
</body>
</html>
