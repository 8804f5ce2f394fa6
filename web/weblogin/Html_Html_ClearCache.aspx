<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Html_Html_ClearCache" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>清理缓存</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			<asp:LinkButton ID="btnDel" runat="server" Text="清理选中页面的缓存" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="LinkButton1" runat="server" Text="" OnClick="btnDelAll_Click" Visible="false" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" DataKeyNames="ID" EmptyDataText="没有模板页面">
			<Columns>
				<asp:TemplateField HeaderText="选择">
					<ItemTemplate><input type="checkbox" id="CheckBoxID" runat="server" value='<%# Eval("ID") %>' /></ItemTemplate>
				</asp:TemplateField>
				<asp:BoundField DataField="Name" HeaderText="页面" />
				<asp:BoundField DataField="Date" HeaderText="修改时间" />
				<asp:BoundField DataField="Size" HeaderText="大小(KB)" />
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
