<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_ProductReview_View" Title="查看商品评论" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>查看商品评论</h3>
	<table>
		<tr><td>标题：</td><td><asp:Label ID="lblTitle" runat="server"></asp:Label></td></tr>
		<tr><td>商品：</td><td><asp:Label ID="lblProduct" runat="server"></asp:Label></td></tr>
		<tr><td>评分：</td><td><cc1:LevelCtrl ID="lcStar" runat="server" ImageURL="images/star.gif" /></td></tr>
		<tr><td>时间：</td><td><asp:Label ID="lblDate" runat="server"></asp:Label></td></tr>
		<tr><td>内容：</td><td><asp:Label ID="lblContent" runat="server"></asp:Label></td></tr>
		<tr><td>审核：</td><td><asp:Label ID="lblIsPass" runat="server"></asp:Label></td></tr>
		<tr><td>回复：</td><td><asp:Label ID="lblIsRemark" runat="server"></asp:Label> <asp:Label ID="lblRemarkDate" runat="server"></asp:Label></td></tr>
		<tr><td>回复内容：</td><td><asp:Label ID="lblRemark" runat="server"></asp:Label></td></tr>
		<tr><td></td><td><asp:Button ID="btnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="btnReturn_Click" /></td></tr>
	</table>
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblPass" runat="server" Text="已通过" Visible="false"></asp:Label>
	<asp:Label ID="lblNoPass" runat="server" Text="未通过" Visible="false"></asp:Label>
	<asp:Label ID="lblNoReview" runat="server" Text="未回复" Visible="false"></asp:Label>
	<asp:Label ID="lblReview" runat="server" Text="已回复" Visible="false"></asp:Label>
</asp:Content>
