<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.System_Delivery_Defined" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>自定义配送方式</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<asp:Label ID="lblList" runat="server" Text="自定义配送方式" Font-Bold="true"></asp:Label>
		<table id="OperateTable" runat="server" cellpadding="4">
			<tr>
				<td align="right"><cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="配送方式的名称，不能重复" /><asp:Label ID="Label1" runat="server" Text="名称："></asp:Label></td>
				<td><asp:TextBox ID="tb_Name" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="tb_Name" ErrorMessage="请输入名称" Display="Dynamic"></cc2:RequiredFieldValidator></td>
			</tr>
			<tr>
				<td align="right"><cc1:HelpCtrl ID="HelpCtrl6" runat="server" ImageURL="images/help.gif" Text="只能用字母和数字" /><asp:Label ID="Label6" runat="server" Text="简称："></asp:Label></td>
				<td><asp:TextBox ID="tb_DllName" runat="server"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tb_DllName" ErrorMessage="请输入简称" Display="Dynamic"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator15" runat="server" ControlToValidate="tb_DllName" ValidationExpression="^[A-Za-z0-9]+$" ErrorMessage="只能用字母和数字" Display="Dynamic"></cc2:RegularExpressionValidator></td>
			</tr>
			<tr>
				<td align="right"><cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Text="是否支持货到付款" /><asp:Label ID="Label2" runat="server" Text="货到付款："></asp:Label></td>
				<td><asp:RadioButtonList ID="rbl_Type" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rbl_Type_SelectedIndexChanged">
						<asp:ListItem Value="0" Selected="True">否</asp:ListItem>
						<asp:ListItem Value="1">是</asp:ListItem>
					</asp:RadioButtonList></td>
			</tr>
			<tr id="tr1" runat="server" visible="false">
				<td align="right">货到付款手续费：</td>
				<td><asp:TextBox ID="tb_Money" runat="server"></asp:TextBox>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="tb_Money" ValidationExpression="^\d+(\.\d+)?$" ErrorMessage="请输入数字" Display="Dynamic"></cc2:RegularExpressionValidator></td>
			</tr>
			<tr>
				<td align="right"><cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Text="统一运费：按下面的重量和费用计算；按地区：在配送地区中分别设置" /><asp:Label ID="Label3" runat="server" Text="运费方式："></asp:Label></td>
				<td><asp:RadioButtonList ID="rbl_AreFeeType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rbl_AreFeeType_SelectedIndexChanged">
						<asp:ListItem Value="0" Selected="True">统一运费</asp:ListItem>
						<asp:ListItem Value="1">按地区设置</asp:ListItem>
					</asp:RadioButtonList></td>
			</tr>
			<tr id="tr2" runat="server" visible="false">
				<td></td>
				<td>各地区的运费在配送地区中设置</td>
			</tr>
			<tr id="tr3" runat="server">
				<td align="right"><cc1:HelpCtrl ID="HelpCtrl4" runat="server" ImageURL="images/help.gif" Text="运费=首重费用+续重的份数×续重费用；订单满金额免运费，0为不免" /><asp:Label ID="Label4" runat="server" Text="运费："></asp:Label></td>
				<td>首重(千克)<asp:TextBox ID="tb_FirstWeight" runat="server" Width="50"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tb_FirstWeight" ErrorMessage="*" Display="Dynamic"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="tb_FirstWeight" ValidationExpression="^\d+(\.\d+)?$" ErrorMessage="请输入数字" Display="Dynamic"></cc2:RegularExpressionValidator>
					首重费用(元)<asp:TextBox ID="tb_FirstWeightFee" runat="server" Width="50"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="tb_FirstWeightFee" ErrorMessage="*" Display="Dynamic"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="tb_FirstWeightFee" ValidationExpression="^\d+(\.\d+)?$" ErrorMessage="请输入数字" Display="Dynamic"></cc2:RegularExpressionValidator>
					续重(千克)<asp:TextBox ID="tb_SecondWeight" runat="server" Width="50"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="tb_SecondWeight" ErrorMessage="*" Display="Dynamic"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="tb_SecondWeight" ValidationExpression="^\d+(\.\d+)?$" ErrorMessage="请输入数字" Display="Dynamic"></cc2:RegularExpressionValidator>
					续重费用(元)<asp:TextBox ID="tb_SecondWeightFee" runat="server" Width="50"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="tb_SecondWeightFee" ErrorMessage="*" Display="Dynamic"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="tb_SecondWeightFee" ValidationExpression="^\d+(\.\d+)?$" ErrorMessage="请输入数字" Display="Dynamic"></cc2:RegularExpressionValidator>
					满多少免运费(元)<asp:TextBox ID="tb_MaxMoney" runat="server" Width="50"></asp:TextBox>
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="tb_MaxMoney" ErrorMessage="*" Display="Dynamic"></cc2:RequiredFieldValidator>
					<cc2:RegularExpressionValidator ID="RegularExpressionValidator6" runat="server" ControlToValidate="tb_MaxMoney" ValidationExpression="^\d+(\.\d+)?$" ErrorMessage="请输入数字" Display="Dynamic"></cc2:RegularExpressionValidator></td>
			</tr>
			<tr>
				<td align="right"><cc1:HelpCtrl ID="HelpCtrl5" runat="server" ImageURL="images/help.gif" Text="配送方式的说明" /><asp:Label ID="Label5" runat="server" Text="说明："></asp:Label></td>
				<td><asp:TextBox ID="tb_Description" runat="server" TextMode="MultiLine" Rows="3" Columns="40"></asp:TextBox></td>
			</tr>
			<tr>
				<td></td>
				<td><asp:Button ID="btn_Add" runat="server" Text="添加" OnClick="btn_Add_Click" />
					<asp:Button ID="btn_Edit" runat="server" Text="修改" OnClick="btn_Edit_Click" />
					<asp:Button ID="btn_Back" runat="server" Text="返回" OnClick="btn_Back_Click" CausesValidation="false" /></td>
			</tr>
		</table>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" Value="0" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" Value="0" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
