<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_Message_View" Title="阅读短信" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>阅读短信</h3>
	<table>
		<tr><td>标题：</td><td><asp:Label ID="lblTitle" runat="server"></asp:Label></td></tr>
		<tr><td>发件人：</td><td><asp:Label ID="lblSendName" runat="server"></asp:Label></td></tr>
		<tr><td>时间：</td><td><asp:Label ID="lblTime" runat="server"></asp:Label></td></tr>
		<tr><td>内容：</td><td><asp:Label ID="lblContent" runat="server"></asp:Label></td></tr>
	</table>
	<p><a href="User_Message_Operate.aspx?id=<%= Request.QueryString["id"] %>">回复</a> <a href="User_Message_Manage.aspx">返回</a></p>
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
</asp:Content>
