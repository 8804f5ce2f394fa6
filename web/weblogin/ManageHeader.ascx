<%@ Control Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.ManageHeader" %>
<div style="padding:6px 4px;border-bottom:1px solid #c5d5ea;font-size:12px">
	<strong><%= HttpUtility.HtmlEncode(PageName) %></strong>&nbsp;&nbsp;
	<asp:Repeater ID="rp" runat="server">
		<ItemTemplate><a href="<%# Eval("FilePath") %>"><%# Eval("PageName") %></a></ItemTemplate>
		<SeparatorTemplate>&nbsp;|&nbsp;</SeparatorTemplate>
	</asp:Repeater>
</div>
