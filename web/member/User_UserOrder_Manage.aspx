<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_UserOrder_Manage" Title="订单管理" %>
<%@ Register Src="PageList.ascx" TagName="PageList" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<div>
		<span id="divOrderAll" runat="server"><a href="User_UserOrder_Manage.aspx">全部订单</a></span> |
		<span id="divOrder0" runat="server"><a href="User_UserOrder_Manage.aspx?OrderStatus=0">待付款订单</a></span> |
		<span id="divOrder3" runat="server"><a href="User_UserOrder_Manage.aspx?OrderStatus=3">已发货订单</a></span> |
		<span id="divOrder5" runat="server"><a href="User_UserOrder_Manage.aspx?OrderStatus=5">完成订单</a></span>
	</div>
	<p>
		订单号：<asp:TextBox ID="txtOrder" runat="server" Width="110"></asp:TextBox>
		商品名：<asp:TextBox ID="txtProduct" runat="server" Width="110"></asp:TextBox>
		下单日期：<asp:TextBox ID="txtStart" runat="server" Width="80"></asp:TextBox> 至 <asp:TextBox ID="txtEnd" runat="server" Width="80"></asp:TextBox>
		状态：<asp:DropDownList ID="ddlOrderStatus" runat="server"></asp:DropDownList>
		<asp:Button ID="btnSearch" runat="server" Text="查询" CausesValidation="false" OnClick="btnSearch_Click" />
	</p>
	<p><asp:Button ID="BtnDelete2" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" />
		<asp:Button ID="btnCancel" runat="server" Text="取消选中订单" CausesValidation="false" OnClick="btnCancel_Click" /></p>
	<table border="1" cellspacing="0">
		<tr><th>选择</th><th>订单号</th><th>下单时间</th><th>收货人</th><th>金额</th><th>支付方式</th><th>状态</th><th>操作</th></tr>
		<asp:Repeater ID="rpOrderList" runat="server">
			<ItemTemplate>
				<tr>
					<td><asp:CheckBox ID="chkChoose" runat="server" /><asp:HiddenField ID="CheckBoxID" runat="server" Value='<%# Eval("Number") %>' /></td>
					<td><a href="User_UserOrder_Operate.aspx?OrderNumber=<%# Eval("Number") %>"><%# Eval("Number") %></a></td>
					<td><%# Eval("Date") %></td><td><%# Eval("ReceiveName") %></td><td><%# Eval("Price") %></td><td><%# Eval("PayName") %></td><td><%# Eval("StateName") %></td>
					<td><a href="User_UserOrder_Operate.aspx?OrderNumber=<%# Eval("Number") %>">查看</a>
						<%# Convert.ToString(Eval("StatusID")) == "3" ? "<a href=\"User_UserOrder_Manage.aspx?OrderNumber=" + Eval("Number") + "\">确认收货</a>" : "" %></td>
				</tr>
			</ItemTemplate>
		</asp:Repeater>
	</table>
	<asp:Button ID="BtnDelete" runat="server" Text="删除选中" CausesValidation="false" OnClick="BtnDelete_Click" />
	<uc1:PageList ID="PageList1" runat="server" OnLoad="PageList1_Load" />
	<asp:Label ID="lblParam" runat="server" Text="参数错误" Visible="false"></asp:Label>
	<asp:Label ID="lblDelete" runat="server" Text="确定删除选中的订单吗" Visible="false"></asp:Label>
	<asp:Label ID="lblPay" runat="server" Text="待付款订单" Visible="false"></asp:Label>
	<asp:Label ID="lblSend" runat="server" Text="已发货订单" Visible="false"></asp:Label>
	<asp:Label ID="lblComfirm" runat="server" Text="完成订单" Visible="false"></asp:Label>
	<asp:Label ID="lblOrder" runat="server" Text="订单管理" Visible="false"></asp:Label>
	<asp:Label ID="lblNodeleteL" runat="server" Text=" 已处理，不能删除。" Visible="false"></asp:Label>
	<asp:Label ID="lblNodeleteS" runat="server" Text=" 已处理，不能取消。" Visible="false"></asp:Label>
</asp:Content>
