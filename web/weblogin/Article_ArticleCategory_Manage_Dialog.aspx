<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Article_ArticleCategory_Manage_Dialog" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>选择文章分类</title>
	<script type="text/javascript">
	// 把选中的分类（名称、编号）填回上级分类输入框；编号 0 为一级分类
	function PickCategory(id, name) {
		if (window.opener) {
			window.opener.document.getElementById("txtHeadID").value = name;
			window.opener.document.getElementById("hftxtHeadID").value = id;
		}
		window.close();
	}
	</script>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<div style="padding:6px">
			<a href="javascript:void(0)" onclick="PickCategory('0', '一级分类')">一级分类</a>
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" DataKeyNames="ID" EmptyDataText="没有文章分类">
			<Columns>
				<asp:TemplateField HeaderText="选择">
					<ItemTemplate><input type="checkbox" value='<%# Eval("ID") %>' /></ItemTemplate>
				</asp:TemplateField>
				<asp:TemplateField HeaderText="名称">
					<ItemTemplate><%# new string('　', Convert.ToInt32(Eval("level"))) + Server.HtmlEncode(Eval("Name").ToString()) %></ItemTemplate>
				</asp:TemplateField>
				<asp:TemplateField HeaderText="选定">
					<ItemTemplate><a href="javascript:void(0)" onclick='PickCategory("<%# Eval("ID") %>", <%# HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Eval("Name").ToString(), true)) %>)'>选定</a></ItemTemplate>
				</asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
	</form>
</body>
</html>
