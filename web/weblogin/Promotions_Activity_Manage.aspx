<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_Activity_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>促销活动</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<table cellpadding="3">
			<tr>
				<td>名称 <asp:TextBox ID="txtName" runat="server" Width="100" /></td>
				<td>依附商品 <asp:DropDownList ID="ddlIsBindProduct" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></td>
				<td>结束 <asp:DropDownList ID="ddlIsFinish" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">已结束</asp:ListItem><asp:ListItem Value="0">未结束</asp:ListItem></asp:DropDownList></td>
				<td>赠品 <asp:DropDownList ID="ddlBonusGift" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">有</asp:ListItem><asp:ListItem Value="0">没有</asp:ListItem></asp:DropDownList></td>
				<td>优惠券 <asp:DropDownList ID="ddlBonusCard" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">有</asp:ListItem><asp:ListItem Value="0">没有</asp:ListItem></asp:DropDownList></td>
				<td>积分 <asp:DropDownList ID="ddlBonusScore" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">有</asp:ListItem><asp:ListItem Value="0">没有</asp:ListItem></asp:DropDownList></td>
			</tr>
			<tr>
				<td colspan="3">开始 <asp:TextBox ID="txtMinStart" runat="server" Width="80" /> 至 <asp:TextBox ID="txtMaxStart" runat="server" Width="80" /></td>
				<td colspan="3">结束 <asp:TextBox ID="txtMinEnd" runat="server" Width="80" /> 至 <asp:TextBox ID="txtMaxEnd" runat="server" Width="80" />
					<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></td>
			</tr>
		</table>
		<div style="padding:4px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有活动">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:TemplateField HeaderText="依附商品"><ItemTemplate><%# FormatState("IsBindProduct", Eval("IsBindProduct").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="赠品"><ItemTemplate><%# FormatState("BonusGift", Eval("BonusGift").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="优惠券"><ItemTemplate><%# FormatState("BonusCard", Eval("BonusCard").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="积分"><ItemTemplate><%# FormatState("BonusScore", Eval("BonusScore").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="StartDate" HeaderText="开始" DataFormatString="{0:yyyy-MM-dd}" />
				<asp:BoundField DataField="EndDate" HeaderText="结束" DataFormatString="{0:yyyy-MM-dd}" />
				<asp:TemplateField HeaderText="状态"><ItemTemplate><%# FormatState("IsFinish", Eval("IsFinish").ToString()) %></ItemTemplate></asp:TemplateField>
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
