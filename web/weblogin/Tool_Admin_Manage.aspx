<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Tool_Admin_Manage" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>管理员管理</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<div style="padding:6px">
			<asp:Label ID="lblAdminName" runat="server" Text="登录名" /> <asp:TextBox ID="txtAdminName" runat="server" Width="100" />
			<asp:Label ID="lblDept" runat="server" Text="部门" /> <asp:DropDownList ID="ddlDept" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem></asp:DropDownList>
			<asp:Label ID="Label2" runat="server" Text="删除" /> <asp:DropDownList ID="ddlIsDel" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">已删除</asp:ListItem></asp:DropDownList>
			<asp:Label ID="Label1" runat="server" Text="锁定" /> <asp:DropDownList ID="ddlIsLock" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">锁定</asp:ListItem></asp:DropDownList>
			<asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" CausesValidation="false" />
		</div>
		<div style="padding:6px">
			<asp:LinkButton ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" CausesValidation="false" />
			<asp:LinkButton ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
			<asp:LinkButton ID="btnDelStatus" runat="server" Text="删除" OnClick="btnDelStatus_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
			<asp:LinkButton ID="btnDel" runat="server" Text="彻底删除" OnClick="btnDel_Click" OnClientClick="return CheckSelect();" CausesValidation="false" />
		</div>
		<cc1:BrineRioGridView ID="GridViewShow" runat="server" EmptyDataText="没有管理员">
			<Columns>
				<asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" value='<%# Eval("ID") %>' onclick="SetCheckedIDS()" /></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="ID" HeaderText="编号" />
				<asp:BoundField DataField="Name" HeaderText="登录名" />
				<asp:BoundField DataField="TrueName" HeaderText="姓名" />
				<asp:BoundField DataField="No" HeaderText="工号" />
				<asp:BoundField DataField="DeptName" HeaderText="部门" />
				<asp:TemplateField HeaderText="性别"><ItemTemplate><%# FormatSex(Eval("Sex").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:BoundField DataField="Email" HeaderText="邮箱" />
				<asp:TemplateField HeaderText="锁定"><ItemTemplate><%# FormatLockState(Eval("IsLock").ToString()) %></ItemTemplate></asp:TemplateField>
				<asp:TemplateField HeaderText="删除"><ItemTemplate><%# FormatDelState(Eval("IsDel").ToString()) %></ItemTemplate></asp:TemplateField>
			</Columns>
		</cc1:BrineRioGridView>
		<asp:Panel ID="PanelShow" runat="server" Visible="false">
			<table cellpadding="4">
				<tr><td><asp:Label ID="lblName" runat="server" Text="登录名" /></td>
					<td><asp:TextBox ID="txtName" runat="server" /> <cc2:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" Text="必须输入" Display="Dynamic" ForeColor="Red" />
						<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="登录名" Text="登录后台用的名称" /></td>
					<td><asp:Label ID="lblAge" runat="server" Text="年龄" /></td>
					<td><cc1:NumberBox ID="txtAge" runat="server" Text="0" /></td></tr>
				<tr><td><asp:Label ID="lblPass01" runat="server" Text="密码" /></td>
					<td><asp:TextBox ID="txtPass01" runat="server" TextMode="Password" /> <cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtPass01" Text="必须输入" Display="Dynamic" ForeColor="Red" Enabled="false" />
						<cc1:HelpCtrl ID="HelpCtrl4" runat="server" ImageURL="images/help.gif" Header="密码" Text="编辑时不填则不修改" /></td>
					<td><asp:Label ID="lblNo" runat="server" Text="工号" /></td>
					<td><asp:TextBox ID="txtNo" runat="server" /> <cc2:RequiredFieldValidator ID="rfvNo" runat="server" ControlToValidate="txtNo" Text="必须输入" Display="Dynamic" ForeColor="Red" />
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtNo" ValidationExpression="[0-9A-Za-z]{1,20}" Text="工号为字母或数字" Display="Dynamic" ForeColor="Red" /></td></tr>
				<tr><td><asp:Label ID="lblPass02" runat="server" Text="确认密码" /></td>
					<td><asp:TextBox ID="txtPass02" runat="server" TextMode="Password" /> <cc2:CompareValidator ID="cvCompPass" runat="server" ControlToValidate="txtPass02" ControlToCompare="txtPass01" Text="两次密码不一致" Display="Dynamic" ForeColor="Red" />
						<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Header="确认密码" Text="再输入一次密码" /></td>
					<td><asp:Label ID="lblEmail" runat="server" Text="邮箱" /></td>
					<td><asp:TextBox ID="txtEmail" runat="server" /> <cc2:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" Text="必须输入" Display="Dynamic" ForeColor="Red" />
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" Text="邮箱格式不对" Display="Dynamic" ForeColor="Red" />
						<cc1:HelpCtrl ID="HelpCtrl6" runat="server" ImageURL="images/help.gif" Header="邮箱" Text="管理员的邮箱" /></td></tr>
				<tr><td><asp:Label ID="lblTrueName" runat="server" Text="姓名" /></td>
					<td><asp:TextBox ID="txtTrueName" runat="server" /> <cc2:RequiredFieldValidator ID="rfvTrueName" runat="server" ControlToValidate="txtTrueName" Text="必须输入" Display="Dynamic" ForeColor="Red" /></td>
					<td><asp:Label ID="lblTel" runat="server" Text="电话" /></td>
					<td><asp:TextBox ID="txtTel" runat="server" /> <cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtTel" ValidationExpression="[0-9\-]{0,20}" Text="电话格式不对" Display="Dynamic" ForeColor="Red" /></td></tr>
				<tr><td><asp:Label ID="lblSexAdd" runat="server" Text="性别" /></td>
					<td><asp:DropDownList ID="ddlSex" runat="server"><asp:ListItem Value="-1">请选择</asp:ListItem><asp:ListItem Value="0">保密</asp:ListItem><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
						<cc2:CompareValidator ID="cvSex" runat="server" ControlToValidate="ddlSex" Operator="NotEqual" ValueToCompare="-1" Text="请选择" Display="Dynamic" ForeColor="Red" />
						<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="性别" Text="管理员的性别" /></td>
					<td><asp:Label ID="lblIsLockAdd" runat="server" Text="锁定" /></td>
					<td><asp:DropDownList ID="ddlIsLockAdd" runat="server"><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">锁定</asp:ListItem></asp:DropDownList>
						<cc2:CompareValidator ID="cvIsLockAdd" runat="server" ControlToValidate="ddlIsLockAdd" Operator="NotEqual" ValueToCompare="-1" Text="请选择" Display="Dynamic" ForeColor="Red" />
						<cc1:HelpCtrl ID="HelpCtrl5" runat="server" ImageURL="images/help.gif" Header="锁定" Text="锁定后不能登录" /></td></tr>
				<tr><td><asp:Label ID="lblDeptAdd" runat="server" Text="部门" /></td>
					<td><asp:DropDownList ID="ddlDeptAdd" runat="server"><asp:ListItem Value="-1">请选择</asp:ListItem></asp:DropDownList>
						<cc2:CompareValidator ID="cvDeptAdd" runat="server" ControlToValidate="ddlDeptAdd" Operator="NotEqual" ValueToCompare="-1" Text="请选择" Display="Dynamic" ForeColor="Red" /></td>
					<td><asp:Label ID="lblLoginDate" runat="server" Text="登录时间" /></td>
					<td><asp:Label ID="lblLoginDateAdd" runat="server" /></td></tr>
				<tr><td></td><td colspan="3">
					<asp:Button ID="btnAddSubmit" runat="server" Text="添加" OnClick="btnAddSubmit_Click" />
					<asp:Button ID="btnEditSubmit" runat="server" Text="保存" OnClick="btnEditSubmit_Click" />
					<input id="iptReset" runat="server" type="reset" value="重置" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<cc1:ActiveControl ID="ActiveControl" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
