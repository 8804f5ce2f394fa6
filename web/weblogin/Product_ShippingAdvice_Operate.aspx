<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_ShippingAdvice_Operate" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>发货通知</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加发货通知"></asp:Label><asp:Label ID="lblEdit" runat="server" Text="编辑发货通知" Visible="false"></asp:Label></h3>
		<table cellpadding="4">
			<tr><td><asp:Label ID="lblKeyWords" runat="server" Text="查找订单"></asp:Label></td>
				<td><asp:TextBox ID="txtKeyWords" runat="server"></asp:TextBox> <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" CausesValidation="false" />
					<asp:Label ID="lblShippingAdviceHelp1" runat="server" Text="按会员名、收货人或订单号查找"></asp:Label></td></tr>
			<tr><td><asp:Label ID="lblOrderNumber" runat="server" Text="订单号"></asp:Label></td>
				<td><asp:DropDownList ID="ddlOrderNumber" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOrderNumber_SelectedIndexChanged" CausesValidation="false"></asp:DropDownList></td></tr>
			<tr><td><asp:Label ID="lblUserName" runat="server" Text="会员"></asp:Label></td><td><asp:TextBox ID="txtUserName" runat="server"></asp:TextBox></td></tr>
			<tr><td><asp:Label ID="lblSendName" runat="server" Text="收货人"></asp:Label></td><td><asp:TextBox ID="txtSendName" runat="server"></asp:TextBox>
				<cc2:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtSendName" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入收货人"></cc2:RequiredFieldValidator>
				<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Text="订单的收货人" /></td></tr>
			<tr><td><asp:Label ID="lblExpressCompany" runat="server" Text="快递公司"></asp:Label></td><td><asp:TextBox ID="txtExpressCompany" runat="server"></asp:TextBox>
				<cc2:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtExpressCompany" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入快递公司"></cc2:RequiredFieldValidator>
				<cc1:HelpCtrl ID="HelpCtrl2" runat="server" ImageURL="images/help.gif" Text="如：顺丰快递" /></td></tr>
			<tr><td><asp:Label ID="lbltxtExpressNumber" runat="server" Text="快递单号"></asp:Label></td><td><asp:TextBox ID="txtExpressNumber" runat="server"></asp:TextBox>
				<cc2:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtExpressNumber" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入快递单号"></cc2:RequiredFieldValidator></td></tr>
			<tr><td><asp:Label ID="lblDealTime" runat="server" Text="发货日期"></asp:Label></td><td><asp:TextBox ID="txtSendDate" runat="server"></asp:TextBox>
				<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtSendDate" Display="Dynamic" ForeColor="Red" ErrorMessage="请输入发货日期"></cc2:RequiredFieldValidator>
				<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtSendDate" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}( .*)?$|^\d{1,2}/\d{1,2}/\d{4}( .*)?$" Display="Dynamic" ForeColor="Red" ErrorMessage="日期格式如 2024-01-01"></cc2:RegularExpressionValidator>
				<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Text="如：2024-01-01" /></td></tr>
			<tr><td><asp:Label ID="lblIsShow" runat="server" Text="前台显示"></asp:Label></td><td><asp:CheckBox ID="cbIsShow" runat="server" Checked="true" /></td></tr>
			<tr><td><asp:Label ID="lblRemark" runat="server" Text="备注"></asp:Label></td><td><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" Rows="3"></asp:TextBox>
				<cc2:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtRemark" ValidationExpression="^[\s\S]{0,500}$" Display="Dynamic" ForeColor="Red" ErrorMessage="最多500字"></cc2:RegularExpressionValidator>
				<cc1:HelpCtrl ID="HelpCtrl4" runat="server" ImageURL="images/help.gif" Text="会员可以看到的说明" /></td></tr>
			<tr><td><asp:Label ID="lblEmailNotice" runat="server" Text="邮件通知"></asp:Label></td><td><asp:CheckBox ID="cbEmailNotice" runat="server" /></td></tr>
			<tr><td><asp:Label ID="Label1" runat="server" Text="添加时间"></asp:Label></td><td><asp:TextBox ID="txtAddTime" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
			<tr><td></td><td><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
				<asp:Button ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" Visible="false" />
				<input id="iptReset" type="reset" value="重置" />
				<input id="Button1" type="button" runat="server" value="返回" onclick="location.href='Product_ShippingAdvice_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
