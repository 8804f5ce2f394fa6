<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.TelphoneRecord_TelRecord_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>电话记录</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div style="padding:4px">
			<asp:Label ID="lblTitle" runat="server" Text="主题："></asp:Label><asp:TextBox ID="txtTitle" runat="server" Width="90"></asp:TextBox>
			<asp:Label ID="lblName" runat="server" Text="来电人："></asp:Label><asp:TextBox ID="txtName" runat="server" Width="90"></asp:TextBox>
			<asp:Label ID="lblTelphone" runat="server" Text="电话："></asp:Label><asp:TextBox ID="txtTelphone" runat="server" Width="90"></asp:TextBox>
			<asp:Label ID="lblDate" runat="server" Text="日期："></asp:Label><asp:TextBox ID="txtStartDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtStartDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式如 2024-01-01" Display="Dynamic"></cc2:RegularExpressionValidator>
			至<asp:TextBox ID="txtEndDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEndDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式如 2024-01-01" Display="Dynamic"></cc2:RegularExpressionValidator>
			<asp:Label ID="lblDealStauts" runat="server" Text="状态："></asp:Label><asp:DropDownList ID="ddlDeakStatus" runat="server"></asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
		</div>
		<div style="padding:4px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有记录">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="TelTitle" HeaderText="主题" />
				<asp:BoundField DataField="TelUser" HeaderText="来电人" />
				<asp:BoundField DataField="Telephone" HeaderText="电话" />
				<asp:BoundField DataField="ListenUser" HeaderText="接听人" />
				<asp:BoundField DataField="date" HeaderText="时间" />
				<asp:TemplateField HeaderText="状态"><ItemTemplate><%# FormartStatus(Eval("DealStatus").ToString()) %></ItemTemplate></asp:TemplateField>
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
