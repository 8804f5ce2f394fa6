<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Template_Style_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>标签样式管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div style="padding:6px">
			<asp:Label ID="lblName" runat="server" Text="样式名" /> <asp:TextBox ID="txtName" runat="server" Width="100" />
			<asp:Label ID="lblCategory" runat="server" Text="模板" /> <asp:DropDownList ID="ddlCategory" runat="server" />
			<asp:Label ID="Label1" runat="server" Text="样式类别" /> <asp:DropDownList ID="ddlStyleCategory" runat="server" />
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
		</div>
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加样式" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
			<a href="Template_Style_Manage_Dialog.aspx" target="_blank">样式字段</a>
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有样式">
			<Columns>
				<asp:TemplateField HeaderText="选择">
					<ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("Folder") + "|" + Eval("Name") %>' /></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="样式名" />
				<asp:BoundField DataField="Folder" HeaderText="类别" />
				<asp:BoundField DataField="Size" HeaderText="大小" />
				<asp:BoundField DataField="ModifyDate" HeaderText="修改时间" />
				<asp:TemplateField HeaderText="预览">
					<ItemTemplate><a href='Template_LabelView_Dialog.aspx?path=<%# Eval("Folder") %>&amp;txt=<%# Eval("Name") %>' target="_blank" onclick="RowCanNotSelected(this)">预览</a></ItemTemplate>
				</asp:TemplateField>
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
