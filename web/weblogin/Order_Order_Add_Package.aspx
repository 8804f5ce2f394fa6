<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Add_Package" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>电话下单：选择包装</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="电话下单：选择包装" /></h3>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有可选项" OnRowDataBound="GridViewShow_RowDataBound">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="radio" id="RadioBoxID" runat="server" value='<%# Eval("ID") %>' onclick="document.getElementById('CheckedIDS').value=this.value;" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="Price" HeaderText="价格" DataFormatString="{0:0.00}" />
			</Columns>
		</cc1:BrineRioGridView>
		<p><input type="button" value="不要包装" onclick="document.getElementById('CheckedIDS').value='0';" /></p>
		<p><asp:Button ID="btnPrevPage" runat="server" Text="上一步" OnClick="btnPrevPage_Click" />
			<asp:Button ID="btnNextPage" runat="server" Text="下一步" OnClick="btnNextPage_Click" /></p>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="AlertInfo" runat="server" Value="请选择一项！" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
