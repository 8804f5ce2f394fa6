<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_UserScore_Manage" Title="我的积分" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<script type="text/javascript">
		function txtScore_OnChange(id, n) { var t = document.getElementById(id); t.value = t.value.replace(/\D/g, ''); return true; }
	</script>
	<h3>我的积分</h3>
	<table>
		<tr><td>全部积分：</td><td><asp:Label ID="lblScore" runat="server"></asp:Label></td></tr>
		<tr><td>冻结积分：</td><td><asp:Label ID="lblFrozenScore" runat="server"></asp:Label></td></tr>
		<tr><td>可用积分：</td><td><asp:Label ID="lblCanUseScore" runat="server"></asp:Label></td></tr>
		<tr><td><asp:Label ID="Label12" runat="server" Text="兑换比例："></asp:Label></td><td><asp:Label ID="lblUseSorcePrecent" runat="server"></asp:Label> <asp:Label ID="Label1" runat="server" Text="积分兑换 1 元预存款"></asp:Label></td></tr>
	</table>
	<table id="changeArea" runat="server">
		<tr><td><asp:Label ID="Label7" runat="server" Text="兑换积分："></asp:Label></td>
			<td><asp:TextBox ID="txtScore" runat="server"></asp:TextBox>
				<cc2:RegularExpressionValidator ID="RegularExpressionValidator14" runat="server" ControlToValidate="txtScore" ValidationExpression="\d+" ErrorMessage="请输入整数" Display="Dynamic"></cc2:RegularExpressionValidator>
				<asp:Label ID="Label8" runat="server" Text="兑换后存入会员卡"></asp:Label>
				<asp:Button ID="btnChange" runat="server" Text="兑换" OnClick="btnChange_Click" /></td></tr>
	</table>
	<h4>可用积分兑换的商品</h4>
	<asp:Repeater ID="RpLike" runat="server"><ItemTemplate><a href="../product.aspx?id=<%# Eval("ID") %>"><%# Eval("Name") %></a> <%# Eval("Score") %> 积分<br /></ItemTemplate></asp:Repeater>
	<asp:Label ID="lblCardLock" runat="server" Text="会员卡已被锁定" Visible="false"></asp:Label>
	<asp:Label ID="lblScore0" runat="server" Text="输入积分必须大于0" Visible="false"></asp:Label>
	<asp:Label ID="lblNotEnough" runat="server" Text="可用积分不足" Visible="false"></asp:Label>
	<asp:Label ID="lblConvert" runat="server" Text="未开启积分兑换" Visible="false"></asp:Label>
	<asp:Label ID="lblDouble" runat="server" Text="兑换的积分须是比例的整数倍" Visible="false"></asp:Label>
</asp:Content>
