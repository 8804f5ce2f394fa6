<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Article_Article_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>文章列表</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<table cellpadding="3">
			<tr>
				<td><asp:Label ID="lblRoleName" runat="server" Text="标题" /> <asp:TextBox ID="txtTitle" runat="server" Width="120" /></td>
				<td><asp:Label ID="Label1" runat="server" Text="作者" /> <asp:TextBox ID="txtAuther" runat="server" Width="80" /></td>
				<td><asp:Label ID="Label4" runat="server" Text="分类" /> <asp:DropDownList ID="ddlCategoryName" runat="server" /></td>
				<td><asp:Label ID="Label6" runat="server" Text="类型" /> <asp:DropDownList ID="ddlType" runat="server">
					<asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">普通文章</asp:ListItem><asp:ListItem Value="1">链接文章</asp:ListItem></asp:DropDownList></td>
				<td><asp:Label ID="Label5" runat="server" Text="属性" /> <asp:DropDownList ID="ddlArticleProperty" runat="server" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblIsDel" runat="server" Text="显示" /> <asp:DropDownList ID="ddlIsShow" runat="server">
					<asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></td>
				<td><asp:Label ID="Label2" runat="server" Text="置顶" /> <asp:DropDownList ID="ddlIsTop" runat="server">
					<asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></td>
				<td><asp:Label ID="Label3" runat="server" Text="评论" /> <asp:DropDownList ID="ddlIsReply" runat="server">
					<asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">允许</asp:ListItem><asp:ListItem Value="0">不允许</asp:ListItem></asp:DropDownList></td>
				<td colspan="2"><asp:Label ID="Label7" runat="server" Text="日期" /> <asp:TextBox ID="txtStartDate" runat="server" Width="80" /> 至 <asp:TextBox ID="txtEndDate" runat="server" Width="80" />
					<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></td>
			</tr>
		</table>
		<div style="padding:6px">
			<asp:Label ID="lblSelectAll" runat="server" Text="操作：" />
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加文章" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="AddLink" runat="server" Text="添加链接文章" OnClick="AddLink_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnUp" runat="server" Text="上移" OnClick="btnUp_Click" />
			<asp:LinkButton ID="btnDown" runat="server" Text="下移" OnClick="btnDown_Click" />
			<asp:LinkButton ID="btnReply" runat="server" Text="查看评论" OnClick="btnReply_Click" />
		</div>
		<cc1:NewBrineRioGridView ID="GridViewShow" runat="server" DataKeyNames="ID" EmptyDataText="没有文章">
			<Columns>
				<asp:TemplateField HeaderText="选择">
					<ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" SortExpression="ID" />
				<asp:TemplateField HeaderText="标题">
					<ItemTemplate><%# Server.HtmlEncode(Eval("Title").ToString()) %><%# Eval("Type").ToString() == "1" ? " [链接]" : "" %></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="catename" HeaderText="分类" />
				<asp:BoundField DataField="Auther" HeaderText="作者" />
				<asp:TemplateField HeaderText="属性">
					<ItemTemplate><%# FormatState("ArticlePropertyCode", Eval("ArticlePropertyCode").ToString()) %></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="Hits" HeaderText="点击" />
				<asp:BoundField DataField="OrderID" HeaderText="排序" SortExpression="OrderID" />
				<asp:BoundField DataField="Date" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
			</Columns>
		</cc1:NewBrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<cc1:ClientScriptBox ID="ClientScriptBox" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
