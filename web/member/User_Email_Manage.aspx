<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_Email_Manage" Title="密码问题" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>密码提示问题</h3>
	<table>
		<tr><td>会员名：</td><td><asp:Label ID="lblName" runat="server"></asp:Label></td></tr>
		<tr><td>电子邮件：</td><td><asp:Label ID="lblEmail" runat="server"></asp:Label></td></tr>
		<tr><td>提示问题：</td><td><asp:DropDownList ID="drpQuestion" runat="server"></asp:DropDownList></td></tr>
		<tr><td>答案：</td><td><asp:TextBox ID="txtAnswer" runat="server"></asp:TextBox>
			<cc2:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtAnswer" ErrorMessage="请填写答案" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
		<tr><td></td><td><asp:Button ID="btnChgAnswer" runat="server" Text="保存" OnClick="btnChgAnswer_Click" /></td></tr>
	</table>
	<asp:Label ID="lblSuccess" runat="server" Text="修改成功。" Visible="false"></asp:Label>
	<asp:Label ID="lblFail" runat="server" Text="修改失败。" Visible="false"></asp:Label>
	<asp:Label ID="lblMailSend" runat="server" Text="已发邮件通知。" Visible="false"></asp:Label>
	<asp:Label ID="lblMailFail" runat="server" Text="邮件未发出。" Visible="false"></asp:Label>
</asp:Content>
