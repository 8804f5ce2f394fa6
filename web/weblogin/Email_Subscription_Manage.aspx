<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Email_Subscription_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>邮件订阅</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="ManageHeader1" runat="server" />
		<div style="padding:4px">
			<asp:Label ID="lblEmail" runat="server" Text="邮箱："></asp:Label><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox>
			<asp:Label ID="lblUserName" runat="server" Text="会员名："></asp:Label><asp:TextBox ID="txtUserName" runat="server"></asp:TextBox>
			<asp:Label ID="lblCategoryID" runat="server" Text="分类："></asp:Label><asp:DropDownList ID="ddlCategoryID" runat="server"></asp:DropDownList>
			<asp:Label ID="lblStatus" runat="server" Text="状态："></asp:Label><asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
		</div>
		<div style="padding:4px">
			<asp:LinkButton ID="btnConfirm" runat="server" Text="确认订阅" OnClick="btnConfirm_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnCancel" runat="server" Text="取消订阅" OnClick="btnCancel_Click" OnClientClick="return CheckSelect();" />
			<asp:LinkButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有记录">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" id="CheckBoxID" name="CheckBoxID" value='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Email" HeaderText="邮箱" />
				<asp:BoundField DataField="UserName" HeaderText="会员名" />
				<asp:BoundField DataField="Categoryname" HeaderText="分类" />
				<asp:BoundField DataField="confirmstatus" HeaderText="状态" />
				<asp:BoundField DataField="Date" HeaderText="日期" />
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
