<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_Gbook_Manage" Title="我的留言" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>我的留言</h3>
	<p><a href="User_Gbook_Operate.aspx">我要留言</a> <asp:Button ID="BtnDelete2" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" /></p>
	<table border="1" cellspacing="0">
		<tr><th>选择</th><th>标题</th><th>时间</th><th>已回复</th><th>操作</th></tr>
		<asp:Repeater ID="rpGbookList" runat="server">
			<ItemTemplate>
				<tr>
					<td><asp:CheckBox ID="chkChoose" runat="server" /><asp:HiddenField ID="CheckBoxID" runat="server" Value='<%# Eval("ID") %>' /></td>
					<td><a href="User_Gbook_View.aspx?id=<%# Eval("ID") %>"><%# Eval("Title") %></a></td><td><%# Eval("Date") %></td>
					<td><%# Convert.ToString(Eval("IsRemark")) == "1" ? lblYes.Text : lblNO.Text %></td><td><a href="User_Gbook_View.aspx?id=<%# Eval("ID") %>">查看</a></td>
				</tr>
			</ItemTemplate>
		</asp:Repeater>
	</table>
	<asp:Button ID="BtnDelete" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" />
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblDelete" runat="server" Text="确定删除选中的留言吗" Visible="false"></asp:Label>
	<asp:Label ID="lblYes" runat="server" Text="是" Visible="false"></asp:Label>
	<asp:Label ID="lblNO" runat="server" Text="否" Visible="false"></asp:Label>
</asp:Content>
