<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_GroupBuy_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>团购</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<table cellpadding="3">
			<tr>
				<td>名称 <asp:TextBox ID="txtName" runat="server" Width="100" /></td>
				<td>商品 <asp:TextBox ID="txtProductName" runat="server" Width="100" /></td>
				<td>开始 <asp:TextBox ID="txtStart01" runat="server" Width="80" /> 至 <asp:TextBox ID="txtEnd01" runat="server" Width="80" /></td>
				<td>结束 <asp:TextBox ID="txtStart02" runat="server" Width="80" /> 至 <asp:TextBox ID="txtEnd02" runat="server" Width="80" />
					<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></td>
			</tr>
		</table>
		<div style="padding:4px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDetail" runat="server" Text="团购订单" OnClick="btnDetail_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnViewBuyLog" runat="server" Text="参团记录" OnClick="btnViewBuyLog_Click" OnClientClick="return CheckSelect();" />
			<asp:Button ID="btnSetEnd" runat="server" Text="结束团购并生成订单" OnClick="btnSetEnd_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有团购">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="ProductName" HeaderText="商品" />
				<asp:BoundField DataField="Price" HeaderText="团购价" />
				<asp:BoundField DataField="MaxCount" HeaderText="限购" />
				<asp:BoundField DataField="Storage" HeaderText="库存" />
				<asp:BoundField DataField="OrderCount" HeaderText="订单数" />
				<asp:BoundField DataField="StartDate" HeaderText="开始" DataFormatString="{0:yyyy-MM-dd}" />
				<asp:BoundField DataField="EndDate" HeaderText="结束" DataFormatString="{0:yyyy-MM-dd}" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
