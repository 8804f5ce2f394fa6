<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_Coupon_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>优惠券</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<table cellpadding="3">
			<tr>
				<td><asp:Label ID="Label5" runat="server" Text="名称" /> <asp:TextBox ID="txtName" runat="server" Width="100" /></td>
				<td><asp:Label ID="Label3" runat="server" Text="券号" /> <asp:TextBox ID="txtNumber" runat="server" Width="100" /></td>
				<td><asp:Label ID="Label2" runat="server" Text="会员" /> <asp:TextBox ID="txtUserName" runat="server" Width="80" /></td>
				<td><asp:Label ID="Label7" runat="server" Text="开始" /> <asp:TextBox ID="txtMinStart" runat="server" Width="80" /> 至 <asp:TextBox ID="txtMaxStart" runat="server" Width="80" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="Label8" runat="server" Text="分配" /> <asp:DropDownList ID="ddlIsDistribution" runat="server">
					<asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">已分配</asp:ListItem><asp:ListItem Value="0">未分配</asp:ListItem></asp:DropDownList></td>
				<td><asp:Label ID="Label1" runat="server" Text="使用" /> <asp:DropDownList ID="ddlIsUsed" runat="server">
					<asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">已使用</asp:ListItem><asp:ListItem Value="0">未使用</asp:ListItem></asp:DropDownList></td>
				<td><asp:Label ID="Label6" runat="server" Text="启用" /> <asp:DropDownList ID="ddlIsActive" runat="server">
					<asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="0">禁用</asp:ListItem></asp:DropDownList></td>
				<td><asp:Label ID="Label4" runat="server" Text="结束" /> <asp:TextBox ID="txtMinEnd" runat="server" Width="80" /> 至 <asp:TextBox ID="txtMaxEnd" runat="server" Width="80" />
					<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></td>
			</tr>
		</table>
		<div style="padding:6px">
			<asp:Label ID="lblSelectAll" runat="server" Text="操作：" />
			<asp:LinkButton ID="btnAdd" runat="server" Text="生成优惠券" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnViewDetail" runat="server" Text="查看" OnClick="btnViewDetail_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnActive" runat="server" Text="启用" OnClick="btnActive_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnUnActive" runat="server" Text="禁用" OnClick="btnUnActive_Click" OnClientClick="return CheckSelect();" />
			<asp:Label ID="lblUserNameTitle" runat="server" Text="发给会员：" /><asp:Label ID="lblUserName" runat="server" />
			<asp:LinkButton ID="btnDistribute" runat="server" Text="分配" OnClick="btnDistribute_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:NewBrineRioGridView ID="GridViewShow" runat="server" DataKeyNames="ID" EmptyDataText="没有优惠券">
			<Columns>
				<asp:TemplateField HeaderText="选择">
					<ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="Number" HeaderText="券号" />
				<asp:BoundField DataField="MinusPrice" HeaderText="优惠额" />
				<asp:BoundField DataField="NeedPrice" HeaderText="最低消费" />
				<asp:BoundField DataField="UserName" HeaderText="会员" />
				<asp:TemplateField HeaderText="分配"><ItemTemplate><%# FormatState("IsDistribution", Eval("IsDistribution").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="使用"><ItemTemplate><%# FormatState("IsUsed", Eval("IsUsed").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="启用"><ItemTemplate><%# FormatState("IsActive", Eval("IsActive").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="EndDate" HeaderText="结束" DataFormatString="{0:yyyy-MM-dd}" />
			</Columns>
		</cc1:NewBrineRioGridView>
		<asp:HiddenField ID="RequestID" runat="server" />
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
