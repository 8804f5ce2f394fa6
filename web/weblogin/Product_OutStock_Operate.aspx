<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Product_OutStock_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>缺货登记</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<b>缺货登记</b>
		<table cellpadding="4">
			<tr><td align="right">商品：</td><td><asp:Label ID="lblProductName" runat="server"></asp:Label></td></tr>
			<tr><td align="right">数量：</td><td><asp:Label ID="lblCount" runat="server"></asp:Label></td></tr>
			<tr><td align="right">会员：</td><td><asp:Label ID="lblUserName" runat="server"></asp:Label></td></tr>
			<tr><td align="right">姓名：</td><td><asp:Label ID="lblTrueName" runat="server"></asp:Label></td></tr>
			<tr><td align="right">电话：</td><td><asp:Label ID="lblTelephone" runat="server"></asp:Label></td></tr>
			<tr><td align="right">邮箱：</td><td><asp:Label ID="lblEmail" runat="server"></asp:Label></td></tr>
			<tr><td align="right">地址：</td><td><asp:Label ID="lblAddress" runat="server"></asp:Label></td></tr>
			<tr><td align="right">希望到货：</td><td><asp:Label ID="lblLatestDate" runat="server"></asp:Label></td></tr>
			<tr><td align="right">备注：</td><td><asp:Label ID="lblRemark" runat="server"></asp:Label></td></tr>
			<tr><td align="right">处理人：</td><td><asp:Label ID="lblDeal" runat="server"></asp:Label></td></tr>
			<tr><td align="right">已处理：</td><td><asp:CheckBox ID="cbIsDeal" runat="server" /></td></tr>
			<tr><td align="right">处理说明：</td>
				<td><asp:TextBox ID="txtDealRemark" runat="server" TextMode="MultiLine" Rows="4" Width="400"></asp:TextBox></td></tr>
			<tr><td></td>
				<td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
					<input type="button" value="返回" onclick="location.href='Product_OutStock_Manage.aspx'" /></td></tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
