<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Others_Msg_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>站内消息</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div style="padding:4px">
			<asp:Label ID="lblSendName" runat="server" Text="发送人："></asp:Label><asp:TextBox ID="txtSendName" runat="server" Width="90"></asp:TextBox>
			<asp:Label ID="lblMsgTo" runat="server" Text="接收人："></asp:Label><asp:TextBox ID="txtMsgTo" runat="server" Width="90"></asp:TextBox>
			<asp:Label ID="lblDate" runat="server" Text="日期："></asp:Label><asp:TextBox ID="txtStartDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtStartDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式如 2024-01-01" Display="Dynamic"></cc2:RegularExpressionValidator>
			至<asp:TextBox ID="txtEndDate" runat="server" Width="80"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEndDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="日期格式如 2024-01-01" Display="Dynamic"></cc2:RegularExpressionValidator>
			<asp:Label ID="Label2" runat="server" Text="标题："></asp:Label><asp:TextBox ID="txtTitle" runat="server"></asp:TextBox>
			<asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
		</div>
		<div style="padding:4px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="发送消息" OnClick="btnAdd_Click" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="查看" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有记录">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Title" HeaderText="标题" />
				<asp:BoundField DataField="SendName" HeaderText="发送人" />
				<asp:BoundField DataField="MsgTo" HeaderText="接收人" />
				<asp:BoundField DataField="date" HeaderText="日期" />
				<asp:BoundField DataField="isread" HeaderText="已读" />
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
