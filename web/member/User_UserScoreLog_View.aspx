<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_UserScoreLog_View" Title="积分记录" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>积分记录</h3>
	<table border="1" cellspacing="0">
		<tr><th>原积分</th><th>变动</th><th>收支</th><th>类型</th><th>说明</th></tr>
		<asp:Repeater ID="rpShopCardList" runat="server">
			<ItemTemplate><tr><td><%# Eval("OldScore") %></td><td><%# Eval("Sum") %></td><td><%# Convert.ToString(Eval("IsOut")) == "1" ? "支出" : "收入" %></td><td><%# Eval("OperateType") %></td><td><%# Eval("Description") %></td></tr></ItemTemplate>
		</asp:Repeater>
	</table>
	<uc1:PageList ID="PageList1" runat="server" />
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
</asp:Content>
