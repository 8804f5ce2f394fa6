<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_Binding_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>捆绑销售</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:ScriptManager ID="scriptManager" runat="server" />
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:4px">
			<asp:Label ID="lblAdd" runat="server" Text="操作：" />
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<div id="content1" runat="server">
		<asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" DataKeyNames="id" EmptyDataText="没有捆绑销售">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="BindingName" HeaderText="名称" />
				<asp:BoundField DataField="marketprice" HeaderText="市场价" />
				<asp:BoundField DataField="memberprice" HeaderText="会员价" />
				<asp:BoundField DataField="Score" HeaderText="积分" />
				<asp:TemplateField HeaderText="上架"><ItemTemplate><%# Convert.ToBoolean(Eval("IsOnSale")) ? "是" : "否" %></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="orderid" HeaderText="排序" />
			</Columns>
		</cc1:BrineRioGridView>
		</ContentTemplate></asp:UpdatePanel>
		</div>
		<asp:HiddenField ID="TheDate" runat="server" />
		<asp:HiddenField ID="TheUnionID" runat="server" />
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="OldOrderStatus" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<cc1:ActiveControl ID="ActiveControl" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
