<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_Ask_Manage" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>商品咨询</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有商品咨询">
			<Columns>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="ProductName" HeaderText="商品" />
				<asp:BoundField DataField="UserName" HeaderText="会员" />
				<asp:BoundField DataField="Content" HeaderText="咨询内容" />
				<asp:BoundField DataField="Remark" HeaderText="回复" />
				<asp:TemplateField><ItemTemplate><a href='Product_Ask_Operate.aspx?id=<%# Eval("ID") %>'>回复</a></ItemTemplate></asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
