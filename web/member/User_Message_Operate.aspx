<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_Message_Operate" Title="发送短信" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>发送短信</h3>
	<table>
		<tr><td>标题：</td><td><asp:TextBox ID="txtTitle" runat="server" Width="300"></asp:TextBox>
			<cc2:RequiredFieldValidator ID="rfvOldPass" runat="server" ControlToValidate="txtTitle" ErrorMessage="请填写标题" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
		<tr><td>内容：</td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="6" Columns="60"></asp:TextBox>
			<cc2:RequiredFieldValidator ID="rfvPass01" runat="server" ControlToValidate="txtContent" ErrorMessage="请填写内容" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
		<tr><td></td><td><asp:Button ID="btnSend" runat="server" Text="发送" OnClick="btnSend_Click" /> <a href="User_Message_Manage.aspx">返回</a></td></tr>
	</table>
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblSendSuccess" runat="server" Text="短信已发送" Visible="false"></asp:Label>
	<asp:Label ID="lblChoice" runat="server" Text="请选择收件人" Visible="false"></asp:Label>
</asp:Content>
