<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Add_User" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>电话下单：选择会员</title>
	<script type="text/javascript">
	function SearchUser() {
		var x = new XMLHttpRequest();
		x.open("POST", "Order_Order_Add_User.aspx", true);
		x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
		x.onreadystatechange = function () { if (x.readyState == 4) document.getElementById("UserList").innerHTML = x.responseText; };
		x.send("_OP=btnSearch&_User=" + encodeURIComponent(document.getElementById("_User").value));
		return false;
	}
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="电话下单 第一步：选择会员" /></h3>
		<asp:Panel ID="PanelShow" runat="server">
			<p><asp:RadioButton ID="rboGuest" runat="server" GroupName="u" Text="非会员" onclick="document.getElementById('CheckedIDS').value='';" />
				订货人 <asp:TextBox ID="txtGuest" runat="server" /></p>
			<p><asp:RadioButton ID="rboUser" runat="server" GroupName="u" Text="会员" />
				<asp:TextBox ID="txtUser" runat="server" ReadOnly="true" />
				查找会员 <input type="text" id="_User" /> <input type="button" value="查找" onclick="SearchUser()" /></p>
			<div id="UserList"></div>
			<p><asp:Button ID="btnNext" runat="server" Text="下一步" OnClick="btnNext_Click" /></p>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
