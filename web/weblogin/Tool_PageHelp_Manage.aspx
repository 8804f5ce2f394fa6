<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Tool_PageHelp_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>页面帮助管理</title>
	<script type="text/javascript" src="editor/fckeditor.js"></script>
</head>
<body style="font-size:12px">
	<form id="frmMain" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			<asp:Label ID="lblFirstID" runat="server" Text="模块" /> <asp:DropDownList ID="ddlFirstID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFirstID_SelectedIndexChanged" />
			<asp:Label ID="lblSecondID" runat="server" Text="二级" /> <asp:DropDownList ID="ddlSecondID" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem></asp:DropDownList>
			<asp:Label ID="lblName" runat="server" Text="名称" /> <asp:TextBox ID="txtName" runat="server" Width="100" />
			<asp:Label ID="lblFilePath" runat="server" Text="文件" /> <asp:TextBox ID="txtFilePath" runat="server" Width="140" />
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
		</div>
		<div style="padding:6px">
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑帮助" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有页面">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="radio" name="CheckBoxID" value='<%# Eval("ID") %>' onclick="SetCheckedIDS()" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="Name" HeaderText="名称" />
				<asp:BoundField DataField="FilePath" HeaderText="文件" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="PanelShow" runat="server" Visible="false">
			<table cellpadding="4">
				<tr><td><asp:Label ID="lblPageName" runat="server" Text="页面" /></td>
					<td><asp:Label ID="lblPageNameAdd" runat="server" />
						<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="帮助" Text="页面帮助的内容，清空后保存即删除" /></td></tr>
				<tr><td><asp:Label ID="lblHelp" runat="server" Text="帮助" /></td>
					<td><cc1:FCKeditor ID="txtHelpAdd" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Blank01" runat="server" /></td><td><asp:Button ID="btnEditSubmit" runat="server" Text="保存" OnClick="btnEditSubmit_Click" />
					<input id="iptReset" runat="server" type="reset" value="重置" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="PageHelpID" runat="server" />
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
		<cc1:ActiveControl ID="ActiveControl" runat="server" />
	</form>
</body>
</html>
