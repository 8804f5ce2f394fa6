<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Article_ArticleReview_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>文章评论管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<table cellpadding="3">
			<tr>
				<td><asp:Label ID="lblAdminName" runat="server" Text="标题" /> <asp:TextBox ID="txtTitle" runat="server" Width="100" /></td>
				<td><asp:Label ID="Label1" runat="server" Text="评论人" /> <asp:TextBox ID="txtUsername" runat="server" Width="80" /></td>
				<td><asp:Label ID="Label2" runat="server" Text="文章标题" /> <asp:TextBox ID="txtContent" runat="server" Width="100" /></td>
				<td><asp:Label ID="Label3" runat="server" Text="IP" /> <cc1:IpBox ID="txtIp" runat="server" /></td>
			</tr>
			<tr>
				<td colspan="2"><asp:Label ID="Label4" runat="server" Text="评论日期" /> <asp:TextBox ID="txtReviewStart" runat="server" Width="80" /> 至 <asp:TextBox ID="txtReviewEnd" runat="server" Width="80" /></td>
				<td colspan="2"><asp:Label ID="Label7" runat="server" Text="回复日期" /> <asp:TextBox ID="txtReplyStart" runat="server" Width="80" /> 至 <asp:TextBox ID="txtReplyEnd" runat="server" Width="80" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="Label5" runat="server" Text="审核" /> <asp:DropDownList ID="ddlIsPass" runat="server">
					<asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">已通过</asp:ListItem><asp:ListItem Value="0">未通过</asp:ListItem></asp:DropDownList></td>
				<td><asp:Label ID="Label6" runat="server" Text="回复" /> <asp:DropDownList ID="ddlIsRemark" runat="server">
					<asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">已回复</asp:ListItem><asp:ListItem Value="0">未回复</asp:ListItem></asp:DropDownList></td>
				<td colspan="2"><asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></td>
			</tr>
		</table>
		<div style="padding:6px">
			<asp:LinkButton ID="btnView" runat="server" Text="查看" OnClick="btnView_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="回复" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnPass" runat="server" Text="通过" OnClick="btnPass_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnUnPass" runat="server" Text="不通过" OnClick="btnUnPass_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" DataKeyNames="ID" EmptyDataText="没有评论">
			<Columns>
				<asp:TemplateField HeaderText="选择">
					<ItemTemplate><input type="checkbox" value='<%# Eval("ID") %>' /></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="Title" HeaderText="标题" />
				<asp:BoundField DataField="ArticleName" HeaderText="文章" />
				<asp:BoundField DataField="UserName" HeaderText="评论人" />
				<asp:BoundField DataField="IP" HeaderText="IP" />
				<asp:BoundField DataField="Date" HeaderText="评论时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
				<asp:TemplateField HeaderText="审核">
					<ItemTemplate><%# FormatIsPassState(Eval("IsPass").ToString()) %></ItemTemplate>
				</asp:TemplateField>
				<asp:TemplateField HeaderText="回复">
					<ItemTemplate><%# FormatIsRemarkState(Eval("IsRemark").ToString()) %></ItemTemplate>
				</asp:TemplateField>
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
