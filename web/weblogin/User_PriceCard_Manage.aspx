<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_PriceCard_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>充值卡管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			<asp:Label ID="Label5" runat="server" Text="卡号" /> <asp:TextBox ID="txtNumber" runat="server" Width="100" />
			<asp:Label ID="Label3" runat="server" Text="发放人" /> <asp:TextBox ID="txtAdminName" runat="server" Width="70" />
			<asp:Label ID="Label2" runat="server" Text="会员" /> <asp:TextBox ID="txtUserName" runat="server" Width="70" />
			<asp:Label ID="Label4" runat="server" Text="批次" /> <asp:TextBox ID="txtDispenseOrder" runat="server" Width="40" />
			<asp:Label ID="Label1" runat="server" Text="有效" /> <asp:DropDownList ID="ddlIsValidate" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">无效</asp:ListItem><asp:ListItem Value="1">有效</asp:ListItem></asp:DropDownList>
			<asp:Label ID="lblAdminName" runat="server" Text="分配" /> <asp:DropDownList ID="ddlSaleStatus" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">未分配</asp:ListItem><asp:ListItem Value="1">已分配</asp:ListItem></asp:DropDownList>
			<asp:Label ID="Label8" runat="server" Text="出售" /> <asp:DropDownList ID="ddlIsSale" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">未出售</asp:ListItem><asp:ListItem Value="1">已出售</asp:ListItem></asp:DropDownList>
			<asp:Label ID="Label6" runat="server" Text="充值" /> <asp:DropDownList ID="ddlRechargeStatus" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">未充值</asp:ListItem><asp:ListItem Value="1">已充值</asp:ListItem></asp:DropDownList>
			<asp:Label ID="Label7" runat="server" Text="日期" /> <asp:TextBox ID="txtStart" runat="server" Width="80" /> - <asp:TextBox ID="txtEnd" runat="server" Width="80" />
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
		</div>
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="生成充值卡" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
			<asp:Label ID="lblUserNameTitle" runat="server" Text="分配给会员：" /><asp:Label ID="lblUserName" runat="server" />
			<asp:LinkButton ID="btnDistribute" runat="server" Text="分配" OnClick="btnDistribute_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有充值卡">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" value='<%# Eval("ID") %>' onclick="SetCheckedIDS()" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Number" HeaderText="卡号" />
				<asp:BoundField DataField="Password" HeaderText="密码" />
				<asp:BoundField DataField="Price" HeaderText="面值" />
				<asp:BoundField DataField="UserName" HeaderText="会员" />
				<asp:TemplateField HeaderText="有效"><ItemTemplate><%# FormatState("IsValidate", Eval("IsValidate").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="分配"><ItemTemplate><%# FormatState("SaleStatus", Eval("SaleStatus").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="充值"><ItemTemplate><%# FormatState("RechargeStatus", Eval("RechargeStatus").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="EndDate" HeaderText="到期" />
				<asp:BoundField DataField="DispenseOrder" HeaderText="批次" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
