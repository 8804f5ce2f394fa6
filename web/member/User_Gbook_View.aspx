<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_Gbook_View" Title="查看留言" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>查看留言</h3>
	<table>
		<tr><td>标题：</td><td><asp:Label ID="txtTitle" runat="server"></asp:Label></td></tr>
		<tr><td>类型：</td><td><asp:Label ID="txtMenuName" runat="server"></asp:Label></td></tr>
		<tr><td>内容：</td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="6" Columns="60" ReadOnly="true"></asp:TextBox></td></tr>
		<tr><td>电话：</td><td><asp:Label ID="txtTelphone" runat="server"></asp:Label></td></tr>
		<tr><td>电子邮件：</td><td><asp:Label ID="txtEmail" runat="server"></asp:Label></td></tr>
		<tr><td>回复：</td><td><asp:Label ID="lblRemark" runat="server"></asp:Label></td></tr>
		<tr><td>回复时间：</td><td><asp:Label ID="lblRemarkDate" runat="server"></asp:Label></td></tr>
		<tr><td></td><td><asp:Button ID="btnEdit" runat="server" Text="返回" CausesValidation="false" OnClick="btnEdit_Click" /></td></tr>
	</table>
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblNoMessage" runat="server" Text="留言不存在" Visible="false"></asp:Label>
</asp:Content>
