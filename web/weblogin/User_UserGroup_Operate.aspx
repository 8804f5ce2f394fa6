<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.User_UserGroup_Operate" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>会员组编辑</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<div style="padding:6px;font-weight:bold"><asp:Label ID="lblAdd" runat="server" Text="添加会员组" /><asp:Label ID="lblEdit" runat="server" Text="编辑会员组" /></div>
		<asp:Panel ID="PanelShow" runat="server">
			<table cellpadding="4">
				<tr><td><asp:Label ID="Label4" runat="server" Text="编号" /></td><td><cc1:NumberBox ID="txtID" runat="server" /></td></tr>
				<tr><td><asp:Label ID="Label1" runat="server" Text="名称" /></td>
					<td><asp:TextBox ID="txtName" runat="server" />
						<cc2:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" Text="必须输入" Display="Dynamic" ForeColor="Red" />
						<asp:CustomValidator ID="cvName" runat="server" ControlToValidate="txtName" ValidateEmptyText="true" OnServerValidate="TextBoxValidate" Text="必须输入名称" Display="Dynamic" ForeColor="Red" EnableClientScript="false" /></td></tr>
				<tr><td><asp:Label ID="Label2" runat="server" Text="图标" /></td><td><cc1:ImageBox ID="txtICO" runat="server" Text="选择" /></td></tr>
				<tr><td><asp:Label ID="Label6" runat="server" Text="图片" /></td>
					<td><cc1:ImageBox ID="txtSrc" runat="server" Text="选择" />
						<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Header="图片" Text="会员组的图片地址" /></td></tr>
				<tr><td><asp:Label ID="Label3" runat="server" Text="类型" /></td>
					<td><asp:RadioButton ID="RadioButton1" runat="server" GroupName="GroupType" Text="按消费金额" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" />
						<asp:RadioButton ID="RadioButton2" runat="server" GroupName="GroupType" Text="特殊会员组" AutoPostBack="true" OnCheckedChanged="RadioButton2_CheckedChanged" />
						<asp:TextBox ID="txtMinMoney" runat="server" Width="80" Text="0" />
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtMinMoney" Text="必须输入" Display="Dynamic" ForeColor="Red" />
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtMinMoney" ValidationExpression="\d+" Text="请输入整数" Display="Dynamic" ForeColor="Red" />
						<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="消费金额" Text="消费满这个金额的会员自动升到本组" /></td></tr>
				<tr><td><asp:Label ID="Label5" runat="server" Text="折扣(%)" /></td>
					<td><cc1:NumberBox ID="txtDiscount" runat="server" Text="100" />
						<asp:CustomValidator ID="cvDiscount" runat="server" ControlToValidate="txtDiscount" ValidateEmptyText="true" OnServerValidate="NumberBoxValidate" Text="请输入整数" Display="Dynamic" ForeColor="Red" EnableClientScript="false" />
						<asp:Label ID="Label11" runat="server" Text="1到100" />
						<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="折扣" Text="100表示不打折" /></td></tr>
				<tr><td><asp:Label ID="Label8" runat="server" Text="默认组" /></td>
					<td><asp:RadioButtonList ID="rblIsDefault" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
				<tr><td><asp:Label ID="Label9" runat="server" Text="显示价格" /></td>
					<td><asp:RadioButtonList ID="rblIsShowPrice" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
				<tr><td></td><td><asp:Button ID="btnAddSubmit" runat="server" Text="保存" OnClick="btnAddSubmit_Click" />
					<asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" CausesValidation="false" />
					<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" /></td></tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="IsEdit" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
