<%@ Control Language="C#" AutoEventWireup="true" Inherits="BrineRio.NewMember.PageList" %>
<div>
	共 <%= RecordCount %> 条记录　<ul class="pager"><%= LinkUrl %></ul>
	转到第 <asp:TextBox ID="txtPage" runat="server" Width="30"></asp:TextBox> 页
	<asp:Button ID="btnComfirmPage" runat="server" Text="确定" CausesValidation="false" OnClick="btnComfirmPage_Click" />
	<asp:Label ID="lblCount" runat="server" Text="请输入正确的页码" Visible="false"></asp:Label>
</div>
