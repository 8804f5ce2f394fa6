<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="MemberMasterPage.Master" Inherits="BrineRio.NewMember.User_Informaion_Manage" Title="个人资料" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
	<h3>个人资料</h3>
	<table>
		<tr><td>会员名：</td><td><asp:Label ID="lblName" runat="server"></asp:Label></td></tr>
		<tr><td>性别：</td><td><asp:RadioButtonList ID="rblSex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
			<asp:ListItem Value="0" Selected="True">男</asp:ListItem><asp:ListItem Value="1">女</asp:ListItem><asp:ListItem Value="2">保密</asp:ListItem></asp:RadioButtonList></td></tr>
		<tr><td>生日：</td><td><asp:TextBox ID="txtBirthDay" runat="server"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="revBirthDay" runat="server" ControlToValidate="txtBirthDay" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}.*" ErrorMessage="日期格式如 1990-01-01" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
		<tr><td>身份证号：</td><td><asp:TextBox ID="txtIdentityCard" runat="server"></asp:TextBox></td></tr>
		<tr><td>电子邮件：</td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox>
			<cc2:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="请填写电子邮件" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
		<tr><td>真实姓名：</td><td><asp:TextBox ID="txtTrueName" runat="server"></asp:TextBox>
			<cc2:RequiredFieldValidator ID="rfvTrueName" runat="server" ControlToValidate="txtTrueName" ErrorMessage="请填写真实姓名" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
		<tr><td>所在地区：</td><td><cc1:AreaBox ID="ddlAreaID" runat="server" /></td></tr>
		<tr><td>详细地址：</td><td><asp:TextBox ID="txtAddress" runat="server" Width="300"></asp:TextBox>
			<cc2:RequiredFieldValidator ID="rfvAddress" runat="server" ControlToValidate="txtAddress" ErrorMessage="请填写地址" Display="Dynamic"></cc2:RequiredFieldValidator></td></tr>
		<tr><td>邮编：</td><td><asp:TextBox ID="txtPostCode" runat="server"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtPostCode" ValidationExpression="\d{6}" ErrorMessage="邮编为6位数字" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
		<tr><td>电话：</td><td><asp:TextBox ID="txtTelephone" runat="server"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtTelephone" ValidationExpression="[\d\-]+" ErrorMessage="电话格式不对" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
		<tr><td>手机：</td><td><asp:TextBox ID="txtPhone" runat="server"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="txtPhone1" runat="server" ControlToValidate="txtPhone" ValidationExpression="\d{11}" ErrorMessage="手机为11位数字" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
		<tr><td>QQ：</td><td><asp:TextBox ID="txtQQ" runat="server"></asp:TextBox>
			<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtQQ" ValidationExpression="\d{5,12}" ErrorMessage="QQ号为数字" Display="Dynamic"></cc2:RegularExpressionValidator></td></tr>
		<asp:Repeater ID="rptUserFields" runat="server">
			<ItemTemplate><tr><td><%# Eval("Name") %>：<input type="hidden" name="userFields" value='<%# Eval("keyword") %>' /><input type="hidden" name="userFieldsName" value='<%# Eval("Name") %>' /></td><td><%# Eval("Value") %></td></tr></ItemTemplate>
		</asp:Repeater>
		<tr><td>注册时间：</td><td><asp:Label ID="lblRegDate" runat="server"></asp:Label></td></tr>
		<tr><td>最后登录：</td><td><asp:Label ID="lblLoginDate" runat="server"></asp:Label></td></tr>
		<tr><td>登录次数：</td><td><asp:Label ID="lblLoginTimes" runat="server"></asp:Label></td></tr>
		<tr><td>登录IP：</td><td><asp:Label ID="lblLoginIP" runat="server"></asp:Label></td></tr>
		<tr><td></td><td><asp:Button ID="btnEdit" runat="server" Text="保存修改" OnClick="btnEdit_Click" /></td></tr>
	</table>
</asp:Content>
