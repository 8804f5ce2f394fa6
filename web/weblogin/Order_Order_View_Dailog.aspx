<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Order_Order_View_Dailog" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>改价记录</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<p><asp:Label ID="Label1" runat="server" Text="订单号" /> <asp:TextBox ID="txtOrderNumber" runat="server" />
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></p>
		<p><asp:Label ID="lblSelectAll" runat="server" Text="选中的记录：" />
			<asp:LinkButton ID="btnView" runat="server" Text="查看订单" OnClick="btnView_Click" OnClientClick="return CheckSelect()" /> |
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect()" /></p>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有改价记录">
			<Columns>
				<asp:TemplateField><ItemTemplate><input type="checkbox" value='<%# Eval("ID") + "|" + Eval("OrderNumber") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="OrderNumber" HeaderText="订单号" />
				<asp:BoundField DataField="ModifyPrice" HeaderText="新价格" DataFormatString="{0:0.00}" />
				<asp:BoundField DataField="Remark" HeaderText="说明" />
				<asp:BoundField DataField="IP" HeaderText="IP" />
				<asp:BoundField DataField="Date" HeaderText="时间" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<cc1:ActiveControl ID="ActiveControl" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
