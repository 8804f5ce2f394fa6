<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_ProductCategory_Manage_Dialog" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>选择上级分类</title>
	<script type="text/javascript">
		function pick(id, name) {
			var d = window.opener ? window.opener.document : null;
			if (d != null) { d.getElementById("txtHeadID").value = name; d.getElementById("hftxtHeadID").value = id; }
			window.close();
		}
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<p><a href="javascript:pick('0','一级分类')">一级分类</a></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" AllowPaging="false" EmptyDataText="没有分类">
			<Columns>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:TemplateField HeaderText="分类名称">
					<ItemTemplate><%# new string('　', Convert.ToInt32(Eval("level"))) %><a href="javascript:void(0)" onclick="pick('<%# Eval("ID") %>', this.innerHTML)"><%# Eval("Name") %></a></ItemTemplate>
				</asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
	</form>
</body>
</html>
