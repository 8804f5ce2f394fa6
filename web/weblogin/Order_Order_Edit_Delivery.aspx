<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Edit_Delivery" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>修改订单：选择配送方式</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="修改订单：选择配送方式" /></h3>
		<p><asp:Label ID="Label1" runat="server" Text="收货地区" /> <cc1:AreaBox ID="AreaID" runat="server" />
			<asp:Button ID="btnSearch" runat="server" Text="查找配送方式" OnClick="btnSearch_Click" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="该地区没有配送方式" OnRowDataBound="GridViewShow_RowDataBound">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="radio" id="RadioBoxID" runat="server" value='<%# Eval("DllName") %>' DeliveryID='<%# Eval("ID") %>'
					onclick="document.getElementById('CheckedIDS').value=this.value;document.getElementById('DeliveryID').value=this.getAttribute('DeliveryID');" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="配送方式" />
				<asp:BoundField DataField="Description" HeaderText="说明" />
			</Columns>
		</cc1:BrineRioGridView>
		<p><asp:Button ID="btnPrevPage" runat="server" Text="上一步" OnClick="btnPrevPage_Click" />
			<asp:Button ID="btnNextPage" runat="server" Text="下一步" OnClick="btnNextPage_Click" /></p>
		<asp:HiddenField ID="DeliveryID" runat="server" />
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="AlertInfo" runat="server" Value="请选择一项！" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
