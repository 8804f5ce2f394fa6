<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Article_Article_OperateLink" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Src="Alert.ascx" TagName="Alert" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>链接文章</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<h3><asp:Label ID="lblAdd" runat="server" Text="添加链接文章" /><asp:Label ID="lblEdit" runat="server" Text="编辑链接文章" />
			<asp:HyperLink ID="lkReturn" runat="server" Text="返回列表" Font-Size="12px" /></h3>
		<asp:Panel ID="PanelShow" runat="server">
			<table cellpadding="4">
				<tr>
					<td align="right"><asp:Label ID="Label1" runat="server" Text="标题" /></td>
					<td><asp:TextBox ID="txtTitle" runat="server" Columns="50" MaxLength="100" />
						<cc2:RequiredFieldValidator ID="rfvTitle" runat="server" ControlToValidate="txtTitle" ErrorMessage="请输入标题" Display="Dynamic" ForeColor="Red" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="Label3" runat="server" Text="链接地址" /></td>
					<td><asp:TextBox ID="txtUrl" runat="server" Columns="50" Text="http://" />
						<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="链接地址" Text="点文章标题时打开的网址" />
						<cc2:RequiredFieldValidator ID="rfvUrl" runat="server" ControlToValidate="txtUrl" ErrorMessage="请输入链接地址" Display="Dynamic" ForeColor="Red" />
						<cc2:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtUrl" ValidationExpression="^https?://.+$" ErrorMessage="地址以 http:// 开头" Display="Dynamic" ForeColor="Red" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="Label4" runat="server" Text="分类" /></td>
					<td><asp:DropDownList ID="ddlCategory" runat="server" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="Label5" runat="server" Text="作者" /></td>
					<td><asp:TextBox ID="txtAuther" runat="server" />
						<cc1:HelpCtrl ID="HelpCtrl3" runat="server" ImageURL="images/help.gif" Header="作者" Text="可不填" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="Label7" runat="server" Text="标题图片" /></td>
					<td><cc1:ImageBox ID="imgSrcList" runat="server" BoxWidth="260px" />
						<cc1:HelpCtrl ID="HelpCtrl4" runat="server" ImageURL="images/help.gif" Header="标题图片" Text="可不填" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="Label10" runat="server" Text="摘要" /></td>
					<td><asp:TextBox ID="txtArticleReview" runat="server" TextMode="MultiLine" Rows="3" Columns="50" />
						<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtArticleReview" ErrorMessage="请输入摘要" Display="Dynamic" ForeColor="Red" />
						<cc2:RegularExpressionValidator ID="revArticleReview" runat="server" ControlToValidate="txtArticleReview" ValidationExpression="^[\s\S]{0,500}$" ErrorMessage="不能超过500字" Display="Dynamic" ForeColor="Red" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="Label14" runat="server" Text="排序" /></td>
					<td><cc1:NumberBox ID="txtOrderID" runat="server" Width="60" Text="0" /></td>
				</tr>
				<tr>
					<td align="right"><asp:Label ID="Label15" runat="server" Text="属性" /></td>
					<td><asp:CheckBoxList ID="cblArticlePropertyCode" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
						<asp:CheckBox ID="chkIsShow" runat="server" Text="显示" Checked="true" />
						<asp:CheckBox ID="chkIsTop" runat="server" Text="置顶" /></td>
				</tr>
				<tr>
					<td></td>
					<td><asp:Button ID="btnAddSubmit" runat="server" Text="保存" OnClick="btnAddSubmit_Click" />
						<input id="iptReset" type="reset" value="重置" runat="server" />
						<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" CausesValidation="false" /></td>
				</tr>
			</table>
		</asp:Panel>
		<asp:HiddenField ID="OldOrderID" runat="server" />
		<asp:HiddenField ID="CheckedIDS" runat="server" />
		<asp:HiddenField ID="IsEdit" runat="server" />
		<asp:HiddenField ID="PageIndex" runat="server" />
		<asp:HiddenField ID="MaxPageIndex" runat="server" />
		<uc1:Alert ID="Alert" runat="server" />
		<uc1:PageBottom ID="PageBottom" runat="server" />
	</form>
</body>
</html>
