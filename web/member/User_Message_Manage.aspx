<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_Message_Manage" Title="站内短信" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<div>
		<span id="divMsgAll" runat="server"><a href="User_Message_Manage.aspx">收件箱</a></span> |
		<span id="divMsg0" runat="server"><a href="User_Message_Manage.aspx?Status=0">未读短信</a></span> |
		<span id="divMsg1" runat="server"><a href="User_Message_Manage.aspx?Status=1">已读短信</a></span> |
		<span id="divMsg2" runat="server"><a href="User_Message_Manage.aspx?Status=2">已发短信</a></span>
	</div>
	<p><asp:Button ID="btnSend" runat="server" Text="给管理员发短信" CausesValidation="false" OnClick="btnSend_Click" />
		<asp:Button ID="BtnDelete2" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" /></p>
	<table border="1" cellspacing="0">
		<tr><th>选择</th><th>标题</th><th>发件人</th><th>收件人</th><th>时间</th><th>操作</th></tr>
		<asp:Repeater ID="rpUserMessage" runat="server">
			<ItemTemplate>
				<tr class="<%# Eval("CssClass") %>">
					<td><asp:CheckBox ID="chkChoose" runat="server" /><asp:HiddenField ID="CheckBoxID" runat="server" Value='<%# Eval("ID") %>' /></td>
					<td><a href="User_Message_View.aspx?id=<%# Eval("ID") %>"><%# Eval("Title") %></a></td><td><%# Eval("SendName") %></td><td><%# Eval("MsgTo") %></td><td><%# Eval("Date") %></td>
					<td><a href="User_Message_View.aspx?id=<%# Eval("ID") %>">阅读</a> <a href="User_Message_Operate.aspx?id=<%# Eval("ID") %>">回复</a></td>
				</tr>
			</ItemTemplate>
		</asp:Repeater>
	</table>
	<asp:Button ID="BtnDelete" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" />
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblDelete" runat="server" Text="确定删除选中的短信吗" Visible="false"></asp:Label>
</asp:Content>
