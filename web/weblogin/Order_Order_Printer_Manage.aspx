<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_Printer_Manage" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>快递单模板</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<h3><asp:Label ID="lblAdd" runat="server" Text="快递单模板" /></h3>
		<p><asp:Label ID="lblSelectAll" runat="server" Text="选中的模板：" />
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" /> |
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" /> |
			<a href="Order_Order_Printe_Template.aspx">订单打印模板</a></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有快递单模板">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" value='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="id" HeaderText="编号" />
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="BackGroundWidth" HeaderText="宽" />
				<asp:BoundField DataField="BackGroundHeight" HeaderText="高" />
				<asp:BoundField DataField="IsAct" HeaderText="启用" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<cc1:ActiveControl ID="ActiveControl" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
