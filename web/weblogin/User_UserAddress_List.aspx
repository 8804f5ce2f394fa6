<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_UserAddress_List" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>收货地址列表</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<div style="padding:6px;font-weight:bold"><asp:Label ID="lblTitle" runat="server" Text="收货地址" />
			<asp:Label ID="lblReturn" runat="server"><a href="User_User_Manage.aspx">返回会员列表</a></asp:Label></div>
		<div style="padding:6px"><asp:Label ID="label1" runat="server" Text="会员名：" /><asp:Label ID="lblName" runat="server" /></div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有收货地址">
			<Columns>
				<asp:BoundField DataField="Name" HeaderText="收货人" />
				<asp:TemplateField HeaderText="性别"><ItemTemplate><%# FormatState("NickName", Eval("NickName").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="AreaName" HeaderText="地区" />
				<asp:BoundField DataField="Address" HeaderText="地址" />
				<asp:BoundField DataField="PostCode" HeaderText="邮编" />
				<asp:BoundField DataField="Tel" HeaderText="电话" />
				<asp:BoundField DataField="Moblie" HeaderText="手机" />
				<asp:TemplateField HeaderText="默认"><ItemTemplate><%# FormatState("IsDefault", Eval("IsDefault").ToString()) %></ItemTemplate></asp:TemplateField>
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
