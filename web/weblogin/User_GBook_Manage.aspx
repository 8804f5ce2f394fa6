<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_GBook_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>留言管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			<asp:Label ID="Label5" runat="server" Text="标题" /> <asp:TextBox ID="txtTitle" runat="server" Width="100" />
			<asp:Label ID="lblAdminName" runat="server" Text="类型" /> <asp:DropDownList ID="ddlMenuID" runat="server" />
			<asp:Label ID="Label2" runat="server" Text="会员" /> <asp:TextBox ID="txtUserName" runat="server" Width="80" />
			<asp:Label ID="Label1" runat="server" Text="回复" /> <asp:DropDownList ID="ddlIsRemark" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">未回复</asp:ListItem><asp:ListItem Value="1">已回复</asp:ListItem></asp:DropDownList>
			<asp:Label ID="Label3" runat="server" Text="审核" /> <asp:DropDownList ID="ddlIsPass" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">未审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem></asp:DropDownList>
			<asp:Label ID="Label7" runat="server" Text="日期" /> <asp:TextBox ID="txtStart" runat="server" Width="80" /> - <asp:TextBox ID="txtEnd" runat="server" Width="80" />
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
		</div>
		<div style="padding:6px">
			<asp:LinkButton ID="btnEdit" runat="server" Text="回复" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnSetPass" runat="server" Text="审核通过" OnClick="btnSetPass_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnSetUnPass" runat="server" Text="取消审核" OnClick="btnSetUnPass_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDelStatus" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有留言">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" value='<%# Eval("ID") %>' onclick="SetCheckedIDS()" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Title" HeaderText="标题" />
				<asp:BoundField DataField="Content" HeaderText="内容" />
				<asp:BoundField DataField="MenuName" HeaderText="类型" />
				<asp:BoundField DataField="UserName" HeaderText="会员" />
				<asp:BoundField DataField="Date" HeaderText="时间" />
				<asp:TemplateField HeaderText="回复"><ItemTemplate><%# FormatState("IsRemark", Eval("IsRemark").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="审核"><ItemTemplate><%# FormatState("IsPass", Eval("IsPass").ToString()) %></ItemTemplate></asp:TemplateField>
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
