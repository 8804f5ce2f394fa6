<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_User_Operate" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>会员编辑</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<div style="padding:6px;font-weight:bold"><asp:Label ID="lblAdd" runat="server" Text="添加会员" /><asp:Label ID="lblEdit" runat="server" Text="编辑会员" /></div>
		<asp:Panel ID="PanelShow" runat="server">
			<table cellpadding="4">
				<tr><td><asp:Label ID="Label1" runat="server" Text="会员名" /></td>
					<td><asp:TextBox ID="txtName" runat="server" />
						<cc2:RequiredFieldValidator ID="rfvUserName" runat="server" ControlToValidate="txtName" Text="必须输入" Display="Dynamic" ForeColor="Red" />
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtName" ValidationExpression="[\w\u4e00-\u9fa5]{2,20}" Text="2到20个字母、数字或汉字" Display="Dynamic" ForeColor="Red" />
						<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="会员名" Text="会员登录用的名称" /></td></tr>
				<tr><td><asp:Label ID="Label2" runat="server" Text="邮箱" /></td>
					<td><asp:TextBox ID="txtEMail" runat="server" />
						<cc2:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEMail" Text="必须输入" Display="Dynamic" ForeColor="Red" />
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEMail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" Text="邮箱格式不对" Display="Dynamic" ForeColor="Red" />
						<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Header="邮箱" Text="每个会员的邮箱不能重复" /></td></tr>
				<tr><td><asp:Label ID="Label3" runat="server" Text="密码" /></td>
					<td><asp:TextBox ID="txtPass1" runat="server" TextMode="Password" />
						<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="密码" Text="编辑时不填则不修改" /></td></tr>
				<tr><td><asp:Label ID="Label4" runat="server" Text="确认密码" /></td>
					<td><asp:TextBox ID="txtPass2" runat="server" TextMode="Password" /></td></tr>
				<tr id="trUserGroup" runat="server"><td><asp:Label ID="Label5" runat="server" Text="会员组" /></td>
					<td><asp:DropDownList ID="ddlUserGroup" runat="server" />
						<asp:Button ID="btnGeneral" runat="server" Text="按消费定级" OnClick="btnGeneral_Click" CausesValidation="false" />
						<asp:Label ID="txtUserGroup" runat="server" Visible="false" />
						<asp:Button ID="BtnEspecially" runat="server" Text="指定会员组" OnClick="BtnEspecially_Click" CausesValidation="false" Visible="false" />
						<cc1:HelpCtrl ID="HelpCtrl4" runat="server" ImageURL="images/help.gif" Header="会员组" Text="普通会员按消费金额定级，也可指定特殊会员组" /></td></tr>
				<tr><td><asp:Label ID="Label18" runat="server" Text="消费金额" /></td>
					<td><asp:Label ID="lbUserConsume" runat="server" Text="0" /> <a id="UserLink" runat="server">查看订单</a></td></tr>
				<tr><td><asp:Label ID="Label6" runat="server" Text="性别" /></td>
					<td><asp:RadioButtonList ID="rblSex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">保密</asp:ListItem><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:RadioButtonList></td></tr>
				<tr><td><asp:Label ID="Label7" runat="server" Text="生日" /></td>
					<td><asp:TextBox ID="txtBirthDay" runat="server" />
						<cc2:RegularExpressionValidator ID="revBrithDay" runat="server" ControlToValidate="txtBirthDay" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}.*" Text="日期格式如1990-01-01" Display="Dynamic" ForeColor="Red" />
						<cc1:HelpCtrl ID="HelpCtrl5" runat="server" ImageURL="images/help.gif" Header="生日" Text="格式如1990-01-01" /></td></tr>
				<tr><td><asp:Label ID="Label8" runat="server" Text="信用" /></td>
					<td><cc1:NumberBox ID="txtCredit" runat="server" Text="0" /></td></tr>
				<tr><td><asp:Label ID="Label9" runat="server" Text="身份证号" /></td>
					<td><cc1:NumberBox ID="txtIdentityCard" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label10" runat="server" Text="真实姓名" /></td>
					<td><asp:TextBox ID="txtTrueName" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label11" runat="server" Text="地址" /></td>
					<td><asp:TextBox ID="txtAddress" runat="server" Width="300" /></td></tr>
				<tr><td><asp:Label ID="Label12" runat="server" Text="邮编" /></td>
					<td><cc1:NumberBox ID="txtPostCode" runat="server" Text="0" /></td></tr>
				<tr><td><asp:Label ID="Label13" runat="server" Text="地区" /></td>
					<td><cc1:AreaBox ID="txtArea" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label14" runat="server" Text="电话" /></td>
					<td><asp:TextBox ID="txtTel" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label15" runat="server" Text="手机" /></td>
					<td><asp:TextBox ID="txtPhone" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label16" runat="server" Text="QQ" /></td>
					<td><asp:TextBox ID="txtQQ" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label17" runat="server" Text="锁定" /></td>
					<td><asp:DropDownList ID="ddlIsLock" runat="server"><asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">锁定</asp:ListItem></asp:DropDownList>
						<cc1:HelpCtrl ID="HelpCtrl6" runat="server" ImageURL="images/help.gif" Header="锁定" Text="锁定的会员不能登录" /></td></tr>
				<asp:Repeater ID="rptUserFields" runat="server">
					<ItemTemplate><tr><td><%# Eval("Name") %><input type="hidden" name="userFields" value='<%# Eval("keyword") %>' /><input type="hidden" name="userFieldsName" value='<%# Eval("Name") %>' /></td><td><%# Eval("Value") %></td></tr></ItemTemplate>
				</asp:Repeater>
				<tr><td></td><td><asp:Button ID="btnAddSubmit" runat="server" Text="保存" OnClick="btnAddSubmit_Click" />
					<input id="iptReset" runat="server" type="reset" value="重置" />
					<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="IsEdit" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
