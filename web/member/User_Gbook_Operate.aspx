<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_Gbook_Operate" Title="我要留言" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>我要留言</h3>
	<table>
		<tr><td>留言类型：</td><td><asp:RadioButtonList ID="rblMenuID" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"></asp:RadioButtonList></td></tr>
		<tr><td>标题：</td><td><asp:TextBox ID="txtTitle" runat="server" Width="300"></asp:TextBox></td></tr>
		<tr><td>内容：</td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="6" Columns="60"></asp:TextBox></td></tr>
		<tr><td>电话：</td><td><cc1:NumberBox ID="txtTelphone" runat="server"></cc1:NumberBox></td></tr>
		<tr><td>电子邮件：</td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td></tr>
		<tr><td></td><td><asp:Button ID="btnEdit" runat="server" Text="提交" OnClick="btnEdit_Click" /> <asp:Button ID="btnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="btnReturn_Click" /></td></tr>
	</table>
	<h4>我的订单</h4>
	<asp:Repeater ID="rptMyOrder" runat="server"><ItemTemplate><%# Eval("Number") %> <%# Eval("Date") %> <%# Eval("StateName") %><br /></ItemTemplate></asp:Repeater>
	<asp:Label ID="lblAll" runat="server" Text="常规留言" Visible="false"></asp:Label>
</asp:Content>
