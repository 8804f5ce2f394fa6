<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Template_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>模板管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="登记模板" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="LinkButton3" runat="server" Text="查看" OnClick="btnEditTpl_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnLoad" runat="server" Text="加载" OnClick="btnLoad_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="LinkButton1" runat="server" Text="编辑页面" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="LinkButton2" runat="server" Text="打包" OnClick="btnZip_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<asp:DataList ID="GridViewShow" runat="server" RepeatColumns="4" RepeatDirection="Horizontal" CellPadding="6">
			<ItemTemplate>
				<div style="width:160px">
					<img src='../<%# Eval("Src") %>' width="150" height="110" alt="" /><br />
					<input type="radio" name="tpl" value='<%# Eval("ID") %>' onclick="document.getElementById('CheckedIDS').value=this.value" />
					<%# Server.HtmlEncode(Eval("Name").ToString()) %> (<%# Server.HtmlEncode(Eval("Path").ToString()) %>)<br />
					作者：<%# Server.HtmlEncode(Eval("Author").ToString()) %> 版本：<%# Server.HtmlEncode(Eval("Version").ToString()) %><br />
					<%# LoadStatus(Eval("IsAct").ToString()) %>
				</div>
			</ItemTemplate>
		</asp:DataList>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
