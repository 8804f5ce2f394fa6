<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_DeliveryArea_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>配送地区</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:Label ID="lblList" runat="server" Text="配送地区" Font-Bold="true"></asp:Label>
		<asp:Label ID="lblTitle" runat="server"></asp:Label>
		<table id="OperateTable" runat="server" cellpadding="4">
			<tr>
				<td align="right"><cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="地区所属的配送方式" />配送方式：</td>
				<td><asp:Label ID="lblDelivery" runat="server"></asp:Label></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label1" runat="server" Text="名称："></asp:Label></td>
				<td><asp:TextBox ID="txtName" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtName" ErrorMessage="请输入名称" Display="Dynamic"></cc2:RequiredFieldValidator></td>
			</tr>
			<tr>
				<td align="right"><asp:Label ID="Label2" runat="server" Text="说明："></asp:Label></td>
				<td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="40"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtDescription" ErrorMessage="请输入说明" Display="Dynamic"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtDescription" ValidationExpression="^[\s\S]{0,500}$" ErrorMessage="说明太长" Display="Dynamic"></cc2:RegularExpressionValidator></td>
			</tr>
			<tr>
				<td align="right"><cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Text="在左边选择地区，点“加入”放到右边" /><asp:Label ID="Label3" runat="server" Text="地区："></asp:Label></td>
				<td>
					<asp:ListBox ID="Area_1" runat="server" Rows="8" SelectionMode="Multiple" AutoPostBack="true" OnSelectedIndexChanged="Area_1_SelectedIndexChanged"></asp:ListBox>
					<asp:ListBox ID="Area_2" runat="server" Rows="8" SelectionMode="Multiple" AutoPostBack="true" OnSelectedIndexChanged="Area_2_SelectedIndexChanged"></asp:ListBox>
					<asp:ListBox ID="Area_3" runat="server" Rows="8" SelectionMode="Multiple" AutoPostBack="true" OnSelectedIndexChanged="Area_3_SelectedIndexChanged"></asp:ListBox>
					<asp:ListBox ID="Area_4" runat="server" Rows="8" SelectionMode="Multiple" AutoPostBack="true" OnSelectedIndexChanged="Area_4_SelectedIndexChanged"></asp:ListBox>
					<asp:Button ID="btnMoveRight" runat="server" Text="加入&gt;&gt;" OnClick="btnMoveRight_Click" CausesValidation="false" />
					<asp:Button ID="btnMoveLeft" runat="server" Text="&lt;&lt;移除" OnClick="btnMoveLeft_Click" CausesValidation="false" />
					<asp:ListBox ID="AreaList" runat="server" Rows="8"></asp:ListBox>
				</td>
			</tr>
			<tr>
				<td></td>
				<td><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
					<asp:Button ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" Visible="false" />
					<input id="iptReset" runat="server" type="reset" value="重置" /></td>
			</tr>
		</table>
		<asp:HiddenField ID="LevelID" runat="server" Value="1" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
