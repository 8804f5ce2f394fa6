<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_EmailConfig_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>邮件服务器</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div style="padding:4px">

		</div>
		<div style="padding:4px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有记录">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Smtp" HeaderText="SMTP服务器" />
				<asp:BoundField DataField="Port" HeaderText="端口" />
				<asp:BoundField DataField="Name" HeaderText="发件人" />
				<asp:BoundField DataField="LoginID" HeaderText="登录名" />
				<asp:BoundField DataField="RevertEmail" HeaderText="回复地址" />
				<asp:TemplateField HeaderText="编码"><ItemTemplate><%# FormartStatus(Eval("Code").ToString(),"1") %></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="启用"><ItemTemplate><%# FormartStatus(Eval("IsUsed").ToString(),"0") %></ItemTemplate></asp:TemplateField>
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
