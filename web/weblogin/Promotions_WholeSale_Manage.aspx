<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Promotions_WholeSale_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>批发</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<table cellpadding="3">
			<tr>
				<td>名称 <asp:TextBox ID="txtName" runat="server" Width="100" /></td>
				<td>简介 <asp:TextBox ID="txtDescription" runat="server" Width="100" /></td>
				<td>会员组 <asp:DropDownList ID="ddlUserGroup" runat="server" /></td>
				<td>状态 <asp:DropDownList ID="ddlIsAct" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="0">停用</asp:ListItem></asp:DropDownList></td>
				<td>日期 <asp:TextBox ID="txtStartDate" runat="server" Width="80" /> 至 <asp:TextBox ID="txtEndDate" runat="server" Width="80" />
					<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></td>
			</tr>
		</table>
		<div style="padding:4px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有批发方案">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:TemplateField HeaderText="方式"><ItemTemplate><%# Eval("IsSingle").ToString() == "1" ? "按商品" : "按订单" %></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="UserGroupList" HeaderText="会员组" />
				<asp:TemplateField HeaderText="状态"><ItemTemplate><%# Eval("IsAct").ToString() == "1" ? "启用" : "停用" %></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Date" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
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
