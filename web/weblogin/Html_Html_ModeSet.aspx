<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Html_Html_ModeSet" %>
<%@ Register Src="ManageHeader.ascx" TagName="ManageHeader" TagPrefix="uc1" %>
<%@ Register Src="PageBottom.ascx" TagName="PageBottom" TagPrefix="uc1" %>
<%@ Register Assembly="BrineRio.Control" Namespace="BrineRio.Control" TagPrefix="cc1" %>
<%@ Register Assembly="Sample.Web.UI.Compatibility" Namespace="Sample.Web.UI.Compatibility" TagPrefix="cc2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>访问模式</title>
</head>
<body style="font-size:12px">
	<form id="form1" runat="server">
		<uc1:ManageHeader ID="PageHead" runat="server" />
		<table cellpadding="4">
			<tr>
				<td><asp:Label ID="lblModeSet" runat="server" Text="访问模式" /></td>
				<td><asp:DropDownList ID="ddlMode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMode_SelectedIndexChanged" />
					<cc2:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlMode" Display="Dynamic" ForeColor="Red" ErrorMessage="请选择访问模式" />
					<cc1:HelpCtrl ID="HelpCtrl1" runat="server" ImageURL="images/help.gif" Header="访问模式" Text="静态模式下前台页面由“静态发布”生成" /></td>
			</tr>
			<tr>
				<td><asp:Label ID="lblCacheTime" runat="server" Text="缓存时间(分钟)" /></td>
				<td><asp:TextBox ID="txtCacheTime" runat="server" Width="60" /></td>
			</tr>
			<tr>
				<td></td>
				<td>
					<div id="ASPX" runat="server">动态模式：前台页面都是 .aspx，每次访问实时读取数据。</div>
					<div id="HTML" runat="server">静态模式：前台页面发布成 html 文件，访问快；内容改动后要重新发布。</div>
					<div id="REWRITE" runat="server">伪静态模式：地址是 .html，实际仍由 .aspx 实时生成。</div>
				</td>
			</tr>
			<tr>
				<td></td>
				<td><asp:Button ID="btnConfirm" runat="server" Text="保存" OnClick="btnConfirm_Click" />
					<asp:Label ID="lblShowSuccess" runat="server" Visible="false" ForeColor="Red" Text="设置成功！" /></td>
			</tr>
		</table>
		<uc1:PageBottom ID="PageBottom1" runat="server" />
	</form>
</body>
</html>
