<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Article_ArticleReview_Operate" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>回复评论</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="回复评论" /> <asp:HyperLink ID="lkReturn" runat="server" Text="返回列表" Font-Size="12px" /></h3>
		<asp:Panel ID="PanelShow" runat="server">
			<table cellpadding="4">
				<tr>
					<td align="right"><asp:Label ID="Label1" runat="server" Text="标题" /></td>
					<td><asp:Label ID="lblTitle" runat="server" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="Label2" runat="server" Text="内容" /></td>
					<td><asp:Label ID="lblContent" runat="server" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="Label3" runat="server" Text="回复" /></td>
					<td><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" Rows="4" Columns="50" />
						<cc2:RegularExpressionValidator ID="revRemark" runat="server" ControlToValidate="txtRemark" ValidationExpression="^[\s\S]{0,500}$" ErrorMessage="回复不能超过500字" Display="Dynamic" ForeColor="Red" /></td>
				</tr>
				<tr>
					<td></td>
					<td><asp:Button ID="btnAddSubmit" runat="server" Text="回复" OnClick="btnAddSubmit_Click" />
						<input id="iptReset" type="reset" value="重置" runat="server" />
						<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" /></td>
				</tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
