<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.index" Title="会员中心" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>欢迎您，<%= LoginID %></h3>
	<table>
		<tr><td>会员等级：</td><td><%= GroupImg %> <%= GroupText %></td><td>积分：</td><td><%= UserScore %></td></tr>
		<tr><td>上次登录：</td><td><%= LastLogin %></td><td>登录IP：</td><td><%= LastLoginIP %></td></tr>
		<tr><td>注册时间：</td><td><%= JoinDate %></td><td>登录次数：</td><td><%= LoginTimes %></td></tr>
		<tr><td>待付款订单：</td><td><a href="User_UserOrder_Manage.aspx?OrderStatus=0"><%= NonPayCount %></a></td><td>已完成订单：</td><td><%= OrderCount %></td></tr>
		<tr><td>发表评论：</td><td><%= ReviewCount %></td><td>收到回复：</td><td><%= ReplyCount %></td></tr>
		<tr><td>未读短信：</td><td><a href="User_Message_Manage.aspx?Status=0"><%= NonReadMessagCount %></a></td><td>会员卡余额：</td><td><%= userCardPrise %> 元</td></tr>
		<tr><td>消费总额：</td><td><%= userConsume %> 元</td><td colspan="2"><%= userDescription %> <%= userYH %> <%= userDisCount %></td></tr>
	</table>
	<div id="divzj0" runat="server" visible="false">您已是最高等级会员。</div>
	<p>推荐好友注册的地址：<asp:HiddenField ID="Intpresen" runat="server" /><input type="text" size="60" readonly="readonly" value="<%= Intpresen.Value %>" /></p>
	<asp:Label ID="lblRgMember" runat="server" Text="普通会员" Visible="false"></asp:Label>
	<asp:Label ID="lblHui" runat="server" Text="折" Visible="false"></asp:Label>
	<asp:Label ID="lblReCosume" runat="server" Text="再消费 " Visible="false"></asp:Label>
	<asp:Label ID="lblYuan" runat="server" Text=" 元即可成为" Visible="false"></asp:Label>
	<asp:Label ID="lblYou" runat="server" Text="，享受折扣：" Visible="false"></asp:Label>
	<asp:Label ID="lblPay" runat="server" Text="支付宝" Visible="false"></asp:Label>
	<h4>最近订单</h4>
	<table border="1" cellspacing="0">
		<tr><th>订单号</th><th>下单时间</th><th>金额</th><th>状态</th><th>支付方式</th></tr>
		<asp:Repeater ID="rpOrder" runat="server">
			<ItemTemplate>
				<tr><td><a href="User_UserOrder_Operate.aspx?OrderNumber=<%# Eval("Number") %>"><%# Eval("Number") %></a></td><td><%# Eval("Date") %></td><td><%# Eval("Price") %></td><td><%# Eval("StateName") %></td><td><%# Eval("PayName") %></td></tr>
			</ItemTemplate>
		</asp:Repeater>
	</table>
	<h4>最新公告</h4>
	<asp:Repeater ID="rpNotice" runat="server"><ItemTemplate><a href="../notice.aspx?id=<%# Eval("ID") %>"><%# Eval("Title") %></a><br /></ItemTemplate></asp:Repeater>
	<h4>促销活动</h4>
	<asp:Repeater ID="rpActivity" runat="server"><ItemTemplate><a href="../act.aspx?id=<%# Eval("ID") %>"><%# Eval("Name") %></a><br /></ItemTemplate></asp:Repeater>
	<h4>购物帮助</h4>
	<asp:Repeater ID="rpHelp" runat="server"><ItemTemplate><a href="../help.aspx?id=<%# Eval("ID") %>"><%# Eval("Title") %></a><br /></ItemTemplate></asp:Repeater>
	<h4>推荐商品</h4>
	<asp:Repeater ID="RpLike" runat="server"><ItemTemplate><a href="../product.aspx?id=<%# Eval("ID") %>"><%# Eval("Name") %></a> <%# Eval("MemberPrice") %> 元<br /></ItemTemplate></asp:Repeater>
	<h4>快速留言</h4>
	<asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox><br />
	<asp:Button ID="btnAddContent" runat="server" Text="提交留言" OnClick="btnAddContent_Click" />
</asp:Content>
