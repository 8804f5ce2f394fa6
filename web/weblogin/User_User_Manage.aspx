<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_User_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>会员列表</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			会员名 <asp:TextBox ID="txtName" runat="server" Width="120" />
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
			<a href="User_User_Operate.aspx">添加会员</a>
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有会员">
			<Columns>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="Name" HeaderText="会员名" />
				<asp:BoundField DataField="Email" HeaderText="邮箱" />
				<asp:BoundField DataField="Score" HeaderText="积分" />
				<asp:BoundField DataField="RegDate" HeaderText="注册时间" />
				<asp:TemplateField HeaderText="操作"><ItemTemplate>
					<a href='User_User_Operate.aspx?id=<%# Eval("ID") %>'>编辑</a>
					<a href='User_Freeze_Operate.aspx?id=<%# Eval("ID") %>'>冻结</a>
					<a href='User_UserScore_Operate.aspx?id=<%# Eval("ID") %>'>积分</a>
					<a href='User_UserAddress_List.aspx?id=<%# Server.UrlEncode(Eval("Name").ToString()) %>'>地址</a>
					<a href='User_UserCard_Manage.aspx?id=<%# Eval("ID") %>'>会员卡</a>
					<a href='User_PriceCard_Manage.aspx?id=<%# Eval("ID") %>'>充值卡</a>
					<a href='User_ShopCard_Manage.aspx?id=<%# Eval("ID") %>'>购物卡</a>
				</ItemTemplate></asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
